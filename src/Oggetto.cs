using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ixvator
{
    public class Oggetto
    {
        // campi semplici, perché Game1 ne assegna le parti (rectangle.X, position.X, ...)
        public Texture2D texture;
        public Rectangle rectangle;
        public Vector2 position;
        public Vector2 distance;
        public Vector2 origin;
        public float rotation;
        public bool alive;

        // disegna la texture su tutto il rettangolo
        public void SimpleDraw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(this.texture, this.rectangle, Color.White);
        }

        // disegna la texture in position, ruotata di rotation attorno a origin
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(this.texture, this.position, null, Color.White, this.rotation, this.origin, 1f, SpriteEffects.None, 0f);
        }
    }
}
