/*
 * Starts the game: builds Game1, runs its loop, then disposes it.
 */
namespace ixvator
{
    static class Program
    {
        // avvio del gioco
        static void Main()
        {
            using (Game1 game = new Game1())
                game.Run();
        }
    }
}
