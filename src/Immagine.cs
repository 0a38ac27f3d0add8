using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ixvator
{
    class Immagine
    {

        public Texture2D texture;

        public int x = 0;
        public int y = 0;

        /// <summary>
        /// Draw never reads stato, so drawing happens regardless of it.
        /// </summary>
        public bool stato = false;

        public Immagine(Texture2D texture2, int x2, int y2)
        {
            this.texture = texture2;
            this.x = x2;
            this.y = y2;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Draws at full texture size, so the rectangle never scales; the White tint keeps
            // each pixel's own colour.
            spriteBatch.Draw(this.texture, new Rectangle(x, y, this.texture.Width, this.texture.Height), Microsoft.Xna.Framework.Color.White);
        }

    }
}
