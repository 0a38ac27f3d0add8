using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ixvator
{
    class Nemico : Oggetto
    {
        public int velocita;
        public int vita;
        // tratto del percorso
        public int pos;
        public bool vivo;

        // disegna la texture sul rettangolo, colorata da colore
        public void Draw(SpriteBatch spriteBatch, Color colore)
        {
            spriteBatch.Draw(this.texture, this.rectangle, colore);
        }
    }
}
