/*
 * Runs a single-screen defence game as a state machine on momento: menu, play, pause, game over,
 * victory and instructions. LoadContent builds every sprite and a fixed array of enemies queued
 * below the screen. Each play Update moves the live enemies one step along a rectangular route,
 * steers the single shot toward the mouse, tests sphere collisions and lets the player spend score
 * on a helper sprite or a bomb. Menu, pause, fire and tool inputs react on the press edge, by
 * comparing this frame's input with the state saved at the end of the previous Update. Draw
 * switches on the same state to render the matching screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ixvator
{
    /// <summary>
    /// Holds all game state as fields. Update changes it, and Draw reads it, apart from clearing
    /// the explosion flag.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// Total number of enemies. The first NN / 15 (10) start with 3 hits and sit closer to the
        /// screen; the other 140 have 5 hits and start further down. Victory needs all NN to be not
        /// alive, and escaped enemies count toward that.
        /// </summary>
        private const int NN = 150;


        // inizilizzo di tutte le variabili utili per lo sviluppo

        // variabili generali
        public Microsoft.Xna.Framework.GraphicsDeviceManager graphics;
        private Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch;
        /// <summary>
        /// Menu highlight, toggled between 1 (start) and 5 (instructions). Enter copies it straight
        /// into momento, so both values must be valid states.
        /// </summary>
        public int scelta_m;
        /// <summary>
        /// Instructions page shown in state 5, either 1 or 2.
        /// </summary>
        public int scelta_ist;
        /// <summary>
        /// Scratch counter shared by bomba, which adds one per enemy blasted, and conta_morti,
        /// which zeroes it and recounts. Update reads the bomb total before conta_morti overwrites
        /// it in the same frame.
        /// </summary>
        public int conta;
        /// <summary>
        /// Lives. Each enemy that leaves through the top edge costs one, and the game-over check
        /// fires only when it reaches exactly 0.
        /// </summary>
        public int vite;
        /// <summary>
        /// Running offset used only while placing enemies in LoadContent. It drops by 100 per
        /// enemy, so each enemy starts 100 pixels lower than the one before.
        /// </summary>
        public int spazio;
        /// <summary>
        /// Kill count for the HUD and end screens. Shot kills and bomb kills add to it; enemies
        /// removed by pacman or by escaping do not.
        /// </summary>
        public int morti;


        public Microsoft.Xna.Framework.Graphics.SpriteFont font;
        public Microsoft.Xna.Framework.Graphics.SpriteFont s_tempo;
        public Microsoft.Xna.Framework.Graphics.SpriteFont life;
        public Microsoft.Xna.Framework.Graphics.SpriteFont scritte;
        public Microsoft.Xna.Framework.Graphics.SpriteFont pausa;
        public Microsoft.Xna.Framework.Graphics.SpriteFont s_morti;
        public int score;
        /// <summary>
        /// Seconds within the current minute. It goes back to 0 once it reaches 60, and any
        /// fraction past 60 is dropped.
        /// </summary>
        public double secondi;
        public double minuti;
        /// <summary>
        /// This frame's mouse, used for aiming and for the crosshair. mouse1 holds the same reading
        /// for the click test, and mouse2 the reading taken at the end of the previous Update.
        /// </summary>
        public Microsoft.Xna.Framework.Input.MouseState mouse;
        public Microsoft.Xna.Framework.Input.MouseState mouse1;
        public Microsoft.Xna.Framework.Input.MouseState mouse2;
        /// <summary>
        /// tastiera1 is this frame's keyboard and tastiera2 last frame's. A key counts as pressed
        /// only when it is down in tastiera1 and up in tastiera2, so holding a key acts once.
        /// </summary>
        public Microsoft.Xna.Framework.Input.KeyboardState tastiera1;
        public Microsoft.Xna.Framework.Input.KeyboardState tastiera2;
        /// <summary>
        /// Current screen: 0 menu, 1 playing, 2 paused, 3 game over, 4 victory, 5 instructions.
        /// Update and Draw both switch on it.
        /// </summary>
        public int momento;

        // variaili per la loro classe

        private Oggetto menu = new Oggetto();
        private Oggetto scelta1 = new Oggetto();
        private Oggetto scelta2 = new Oggetto();
        private Oggetto sfondo = new Oggetto();
        private Oggetto game_over = new Oggetto();
        private Oggetto vittoria = new Oggetto();
        private Oggetto torretta = new Oggetto();
        private Oggetto mirino = new Oggetto();
        /// <summary>
        /// Enemies, filled in LoadContent. An entry with vivo false is skipped for movement,
        /// collisions and drawing. Nothing here sets it back to true.
        /// </summary>
        private Nemico[] nemici = new Nemico[NN];
        /// <summary>
        /// The only projectile. A new shot can be fired only while alive is false.
        /// </summary>
        private Oggetto shut = new Oggetto();
        /// <summary>
        /// Helper that walks the enemy route backwards while vivo is true. s_pacman and s_bomba
        /// below are only HUD icons.
        /// </summary>
        private Nemico pacman = new Nemico();
        private Nemico s_pacman = new Nemico();
        private Nemico s_bomba = new Nemico();
        private Oggetto ist1 = new Oggetto();
        private Oggetto ist2 = new Oggetto();
        /// <summary>
        /// Explosion frames. esplosione places them all on one enemy, and Draw renders them
        /// together once.
        /// </summary>
        public Oggetto[] exp = new Oggetto[44];
        /// <summary>
        /// Set to 1 by esplosione. The next Draw in state 1 or 2 draws the frames and resets it to
        /// 0.
        /// </summary>
        public int mom_exp = 0;



        // casson notazioni 
        public Game1()
        {
            graphics = new Microsoft.Xna.Framework.GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Requests a 1366 x 768 back buffer. The viewport sizes read in LoadContent follow
            // from it.
            graphics.PreferredBackBufferWidth = 1366;
            graphics.PreferredBackBufferHeight = 768;
        }

        protected override void Initialize()
        {
            // The base call runs LoadContent, so assets and enemies exist before the first Update.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new Microsoft.Xna.Framework.Graphics.SpriteBatch(GraphicsDevice);

            // inizializo le variabili della classe Oggetto

            // inziializo la variabile menu
            menu.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("menu");
            // Full-screen backgrounds are stretched to the viewport size.
            menu.rectangle = new Microsoft.Xna.Framework.Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

            // inzializo la variabile scelta1 e scelta2

            scelta1.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("scelta1");
            scelta1.rectangle = new Microsoft.Xna.Framework.Rectangle(900, 330, scelta1.texture.Width, scelta1.texture.Height);

            scelta2.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("scelta2");
            // Both menu highlights share one rectangle at (900, 330), sized from scelta1's
            // texture. Switching option only swaps the texture drawn there.
            scelta2.rectangle = new Microsoft.Xna.Framework.Rectangle(900, 330, scelta1.texture.Width, scelta1.texture.Height);

            // inizializo la variabile sfondo

            sfondo.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Sfondo1_m");
            sfondo.rectangle = new Microsoft.Xna.Framework.Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

            // inizializo la variabile game_over

            game_over.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("game_over");
            game_over.rectangle = new Microsoft.Xna.Framework.Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

            // inzializo la variabile vittoria

            vittoria.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("vittoria_2");
            vittoria.rectangle = new Microsoft.Xna.Framework.Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

            //inizializo la variabile istruzioni

            ist1.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("ist_1");
            // Instruction pages are drawn at native size from the top-left corner.
            ist1.rectangle = new Microsoft.Xna.Framework.Rectangle(0, 0, ist1.texture.Width, ist1.texture.Height);

            ist2.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("ist_2");
            ist2.rectangle = new Microsoft.Xna.Framework.Rectangle(0, 0, ist2.texture.Width, ist2.texture.Height);
 
            // inizializo la variabile torretta

            torretta.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("ship");
            // Turret sits at the top centre, and shots start here. Its rectangle and origin are
            // rebuilt each play frame in Update.
            torretta.position = new Microsoft.Xna.Framework.Vector2(GraphicsDevice.Viewport.Width / 2, 30);

            // inizializo la variabile mirino

            mirino.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("mirino");
            // Crosshair is forced to 50 x 50. Its top-left comes from the texture bounds here, and
            // each play frame replaces it to centre the box on the mouse.
            mirino.rectangle = new Microsoft.Xna.Framework.Rectangle(mirino.texture.Bounds.X, mirino.texture.Bounds.Y, 50, 50);


            // inizializo le variabili nemico



            spazio = 0;
            // First wave. With a 768-high viewport, spazio runs from -100 to -1000, so Y = Height
            // - spazio gives 868 up to 1768. All of these are below the screen, climbing 2 pixels
            // per frame, with 3 hits each.
            for (int i = 0; i < NN / 15; i++)
            {
                spazio -= 100;
                nemici[i] = new Nemico();
                nemici[i].texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("quad1");
                nemici[i].rectangle = new Microsoft.Xna.Framework.Rectangle(350, GraphicsDevice.Viewport.Height - spazio, nemici[i].texture.Width, nemici[i].texture.Height);
                // Speed 2 keeps X on even values from 350, so the exact X != 850 stop in movimento
                // is reached.
                nemici[i].velocita = 2;
                nemici[i].vita = 3;
                nemici[i].vivo = true;
                nemici[i].pos = 0;
            }

           
            spazio = 0;
            // Second wave. spazio restarts at 0, and Y = 2000 - spazio gives 2100 for i = 10 up to
            // 16000 for i = 149, so this wave follows the first. Each enemy needs 5 hits.
            for (int i = NN / 15; i < NN; i++)
            {
                spazio -= 100;
                nemici[i] = new Nemico();
                nemici[i].texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("quad1");
                nemici[i].rectangle = new Microsoft.Xna.Framework.Rectangle(350, 2000 -spazio, nemici[i].texture.Width, nemici[i].texture.Height);
                nemici[i].velocita = 2;
                nemici[i].vita = 5;
                nemici[i].vivo = true;
                nemici[i].pos = 0;
            }

            // Kill count starts at zero.
            morti = 0;
            // inzializo le variabili che servono da esercizio

            font = Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("S_punteggio");
            s_tempo = Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("s_Time");
            life = Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Life");
            scritte = Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Scritte");
            pausa = Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("pausa");
            s_morti = Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("morti");

            // inzializo le variabili s_pacman e s_bomba

            s_pacman.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("pacman");
            // HUD icon for pacman at the right-hand column.
            s_pacman.rectangle = new Microsoft.Xna.Framework.Rectangle(GraphicsDevice.Viewport.Width - 300, 200, s_pacman.texture.Width, s_pacman.texture.Height);

            s_bomba.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("s_bomba");
            // Bomb icon is forced to 200 x 50 under the pacman icon.
            s_bomba.rectangle = new Microsoft.Xna.Framework.Rectangle(GraphicsDevice.Viewport.Width - 300, 300, 200, 50);

            // inzializzo le variabili shut e pacman

            shut.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("sparo");
            // The shot starts at the turret position. setShut copies it again on every fire.
            shut.position = new Microsoft.Xna.Framework.Vector2(GraphicsDevice.Viewport.Width / 2, 30);

            pacman.texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("pacman");
            // Starts just above the top edge at X = 300, fully off-screen. It is reset to this
            // same rectangle whenever it finishes the route or runs out of hits.
            pacman.rectangle = new Microsoft.Xna.Framework.Rectangle(300, -10 - pacman.texture.Height, pacman.texture.Width, pacman.texture.Height);
            pacman.velocita = 2;
            // Absorbs 5 enemy contacts before resetting.
            pacman.vita = 5;
            pacman.pos = 0;


            
            // inzializzo le variabili conta ,vite,momento e scelta_m

            conta = 0;
            // 100 lives; each escaped enemy removes one.
            vite = 100;

            momento = 0;
            // Menu opens with option 1 highlighted and the first instruction page selected.
            scelta_m = 1;
            scelta_ist = 1;

            // inzializzo le variabili delle esplosioni

            for (int i = 0; i < exp.Length; i++)
            {
                exp[i] = new Oggetto();
                // Frame assets are expected as "explosion\screen1" to "screen44", one for each
                // element of exp.
                string s = "explosion\\screen" + (i + 1);
                exp[i].texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(s);
            }




        }

        protected override void UnloadContent()
        {
            
        }

        // cassoni di movimento
        private void movimento(int h)
        {
            // Moves enemy h one step along a route chosen by its pos stage: up to Y 518, right to
            // X 850, up to Y 198, left to X 298, then up and off the top. A frame that switches
            // stage does not move the enemy.
            switch (nemici[h].pos)
            {
                case 0:
                    if (nemici[h].rectangle.Y < 520) nemici[h].pos = 1;
                    else nemici[h].rectangle.Y -= nemici[h].velocita;
                    break;
                case 1:
                    // X != 850 is an exact stop. From 350 in steps of 2 it is reached after 250
                    // steps, so the stop relies on the steps landing exactly on 850.
                    if (nemici[h].rectangle.Y <= 518 && nemici[h].rectangle.X != 850) nemici[h].rectangle.X += nemici[h].velocita;
                    else
                    {
                        nemici[h].pos = 2;
                    }
                    break;
                case 2:
                    // Climbs the right side while Y >= 200, ending at 198 from even values.
                    if (nemici[h].rectangle.X >= 850 && nemici[h].rectangle.Y >= 200) nemici[h].rectangle.Y -= nemici[h].velocita;
                    else
                    {
                        nemici[h].pos = 3;
                    }
                    break;
                case 3:
                    // Runs left along the top while X >= 300, ending at X 298.
                    if (nemici[h].rectangle.X >= 300 && nemici[h].rectangle.Y <= 200) nemici[h].rectangle.X -= nemici[h].velocita;
                    else
                    {
                        nemici[h].pos = 4;
                    }
                    break;
                case 4:
                    // This stage ends once the whole sprite is above the screen, with Y at -Height
                    // or less.
                    if (nemici[h].rectangle.Y > -nemici[h].rectangle.Height) nemici[h].rectangle.Y -= nemici[h].velocita;
                    else
                    {
                        nemici[h].pos = 0;
                        // An escape costs a life and marks the enemy dead, so it also counts
                        // toward conta_morti and victory.
                        vite--;
                        nemici[h].vivo = false;
                    }
                    break;
            }
           
        }

        // cassoni del movimento di pacman

        private void muovi_pacman()
        {
            // Moves pacman round the route in the reverse order: down past Y 180, right past X
            // 825, down past Y 520, left below X 335, then down past Y 780. There it is hidden and
            // reset, so it can be bought again.
            switch (pacman.pos)
            {
                case 0:
                    if (pacman.rectangle.Y <= 180) pacman.rectangle.Y += pacman.velocita;
                    else
                    {
                        pacman.pos = 1;
                    }
                    break;
                case 1:
                    if (pacman.rectangle.X <= 825) pacman.rectangle.X += pacman.velocita;
                    else
                    {
                        pacman.pos = 2;
                    }
                    break;
                case 2:
                    if (pacman.rectangle.Y <= 520) pacman.rectangle.Y += pacman.velocita;
                    else
                    {
                        pacman.pos = 3;
                    }
                    break;
                case 3:
                    if (pacman.rectangle.X >= 335) pacman.rectangle.X -= pacman.velocita;
                    else
                    {
                        pacman.pos = 4;
                    }
                    break;
                case 4:
                    if (pacman.rectangle.Y <= 780) pacman.rectangle.Y += pacman.velocita;
                    else
                    {
                        // Same reset as in collisione_pacman: hidden, back to stage 0, the start
                        // rectangle and 5 hits.
                        pacman.vivo = false;
                        pacman.pos = 0;
                        pacman.rectangle = new Microsoft.Xna.Framework.Rectangle(300, -10 - pacman.texture.Height, pacman.texture.Width, pacman.texture.Height);
                        pacman.vita = 5;
                    }
                    break;
            }
        }

        // cassoni di shut
        private void move_shut()
        {
            // The 50-pixel step uses the stored rotation from the previous call. Only after moving
            // is the angle re-aimed at the mouse, so the shot homes on the cursor one frame late.
            shut.position.X += (float)(Math.Cos(shut.rotation) * 50);
            shut.position.Y += (float)(Math.Sin(shut.rotation) * 50);

            shut.distance.X = mouse.X - shut.position.X;
            shut.distance.Y = mouse.Y - shut.position.Y;
            shut.rotation = (float)Math.Atan2(shut.distance.Y, shut.distance.X);


            // Rebuilds the rectangle from the new position, because the off-screen test and
            // drawing read it.
            shut.rectangle = new Microsoft.Xna.Framework.Rectangle((int)shut.position.X, (int)shut.position.Y, shut.texture.Width, shut.texture.Height);
            // Kills the shot once its top-left touches or passes any edge.
            Fuori_schermo_Sparo(shut);
        }

        // cassoni di setShut
        private void setShut()
        {
            // Copies the turret's rectangle, origin and position. The shot starts at the turret,
            // and its collision radius (origin.X) is half the turret texture width. Rotation is
            // left as it was.
            shut.rectangle = torretta.rectangle;
            shut.origin = torretta.origin;
            shut.position = torretta.position;
        }

        // cassoni per le collisioni

       private void collisione_nemico(int k)
        {

            // Both spheres are centred on the top-left corner, not the sprite centre, with radius
            // origin.X. Intersects holds when the centres are no further apart than the sum of the
            // radii; for example, radii 20 and 20 hit within 40 pixels.
            BoundingSphere shutSphere = new BoundingSphere(new Microsoft.Xna.Framework.Vector3(shut.position.X, shut.position.Y, 0), shut.origin.X);
            BoundingSphere nemicoSphere = new BoundingSphere(new Microsoft.Xna.Framework.Vector3(nemici[k].rectangle.X, nemici[k].rectangle.Y, 0), nemici[k].origin.X);

            if (shutSphere.Intersects(nemicoSphere))
            {
                shut.alive = false;
                // Every hit scores 20, and the finishing hit adds 100. A 3-hit enemy is worth 160
                // and a 5-hit one 200.
                score += 20;
                if (nemici[k].vivo == true)
                {
                    nemici[k].vita--;

                    if(nemici[k].vita == 0)
                    {
                        nemici[k].vivo = false;
                        score += 100;
                        morti++;
                        // Queues the explosion at this enemy's position for the next Draw.
                        esplosione(k);
                    }
                }
               
            }
        }
        private void collisione_mirino()
        {
            BoundingSphere shutSphere = new BoundingSphere(new Microsoft.Xna.Framework.Vector3(shut.position.X, shut.position.Y, 0), shut.origin.X);
            // The crosshair sphere has radius 25, half its 50-pixel width, around the rectangle's
            // top-left. The shot ends when it reaches the cursor, which frees the player to fire
            // again.
            BoundingSphere mirinoSphere = new BoundingSphere(new Microsoft.Xna.Framework.Vector3(mirino.rectangle.X, mirino.rectangle.Y, 0), mirino.origin.X);

            if (shutSphere.Intersects(mirinoSphere))
            {
                shut.alive = false;
            }
        }
        private void collisione_pacman(int t)
        {
            // Called only in frames with no live shot. Contact removes the enemy outright, with no
            // score or morti, and costs pacman one of its 5 hits.
            BoundingSphere pacmanSphere = new BoundingSphere(new Microsoft.Xna.Framework.Vector3(pacman.rectangle.X, pacman.rectangle.Y, 0), pacman.origin.X);
            BoundingSphere nemicoSphere = new BoundingSphere(new Microsoft.Xna.Framework.Vector3(nemici[t].rectangle.X, nemici[t].rectangle.Y, 0), nemici[t].origin.X);

            if (pacmanSphere.Intersects(nemicoSphere))
            {
                nemici[t].vita = 0;
                nemici[t].vivo = false;
                if (pacman.vivo == true)
                {
                    pacman.vita--;
                    if(pacman.vita == 0)
                    {
                        pacman.vivo = false;
                        pacman.pos = 0;
                        pacman.rectangle = new Microsoft.Xna.Framework.Rectangle(300, -10 - pacman.texture.Height, pacman.texture.Width, pacman.texture.Height);
                        pacman.vita = 5;
                    }
                   
                }
            }
        }


        // cassoni della bomba

        private void bomba(int k)
        {
            // Only live enemies whose top edge is between 0 and the viewport height are blasted.
            // Those still below the screen or already above it survive.
            if(nemici[k].vivo && nemici[k].rectangle.Y >= 0 && nemici[k].rectangle.Y <= GraphicsDevice.Viewport.Height)
            {
                nemici[k].vivo = false;
                // Counts the blasted enemies for Update, which adds the total to morti.
                conta++;
                esplosione(k);
            }
        }

        private int conta_morti()
        {
            // Recounts from zero on every call, so the result is the number of enemies with vivo
            // false: shot, bombed, removed by pacman or escaped.
            conta = 0;
            for (int i = 0; i < NN; i++)
            {
                if (nemici[i].vivo == false) conta++;
            }
            return conta;
        }


        // casson che serve per mostrare cosa fuoriesce dallo schermo
        public void Fuori_schermo(Oggetto cosa)
        {
            // Marks the object gone when its position touches or passes any viewport edge. The
            // four checks are independent.
            if (cosa.position.X >= GraphicsDevice.Viewport.Width) cosa.alive = false;
            if (cosa.position.X <= 0) cosa.alive = false;
            if (cosa.position.Y >= GraphicsDevice.Viewport.Height) cosa.alive = false;
            if (cosa.position.Y <= 0) cosa.alive = false;
        }
        private void Fuori_schermo_Sparo(Oggetto cosa_S)
        {
            // Same edge test as Fuori_schermo, but on the rectangle's top-left. move_shut
            // refreshes that rectangle just before calling it.
            if (cosa_S.rectangle.X >= GraphicsDevice.Viewport.Width) cosa_S.alive = false;
            if (cosa_S.rectangle.X <= 0) cosa_S.alive = false;
            if (cosa_S.rectangle.Y >= GraphicsDevice.Viewport.Height) cosa_S.alive = false;
            if (cosa_S.rectangle.Y <= 0) cosa_S.alive = false;
        }

        // casson dell'esplosione

        private void esplosione(int pos)
        {
            // Every frame is placed on the enemy's top-left as a 100 x 100 box. A later kill in
            // the same Update moves them all again, so only the last position is drawn.
            for (int i = 0; i < exp.Length; i++)
            {
                exp[i].rectangle = new Microsoft.Xna.Framework.Rectangle(nemici[pos].rectangle.X, nemici[pos].rectangle.Y, 100, 100);

            }
            mom_exp = 1;
        }

        protected override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {

            //permetti all'utente di uscire dal gioco

            Microsoft.Xna.Framework.Input.KeyboardState state = Microsoft.Xna.Framework.Input.Keyboard.GetState();
            // Escape exits from every state, without edge detection.
            if (state.IsKeyDown(Keys.Escape))
                Exit();
            // The system cursor is hidden; the crosshair sprite takes its place during play.
            this.IsMouseVisible = false;

            // prendi lo stato del mouse e della tastiera
            mouse = Mouse.GetState();
            // Same reading as mouse, kept for the click edge test against mouse2.
            mouse1 = Mouse.GetState();

            tastiera1 = Keyboard.GetState();



            // Each state handles only its own keys; states 3 and 4 wait for Escape.
            switch (momento)
            {
                case 0:
                    // se premo la freccia in alto o bassa cambio dove devo puntare
                    if (tastiera1.IsKeyDown(Keys.Up) && tastiera2.IsKeyUp(Keys.Up) || tastiera1.IsKeyDown(Keys.Down) && tastiera2.IsKeyUp(Keys.Down))
                    {
                        if (scelta_m == 1)
                        {
                            scelta_m = 5;
                        }
                        else
                        {
                            scelta_m = 1;
                        }
                    }
                    // se premo invio apro da dove devo puntare
                    if (tastiera1.IsKeyDown(Keys.Enter) && tastiera2.IsKeyUp(Keys.Enter))
                    {
                        // Enter jumps straight to the highlighted state: 1 starts play and 5 opens
                        // the instructions.
                        momento = scelta_m;
                    }
                    break;

                case 1:

                    // inizio conta del tempo
                    secondi += gameTime.ElapsedGameTime.TotalSeconds;

                    // Time counts only in state 1, so paused time is left out. For example, 59.99
                    // + 0.0167 gives 60.0067, which resets to 0 and adds a minute, losing the
                    // 0.0067.
                    if (secondi >= 60)
                    {
                        secondi = 0;
                        minuti += 1;
                    }
                    
                    // pausa del gioco

                    if (tastiera1.IsKeyDown(Keys.P) && tastiera2.IsKeyUp(Keys.P))
                    {
                        // Pausing sets momento to 2, but the rest of this case still runs for this
                        // frame.
                        if (momento == 1)
                        {
                            momento = 2;
                        }

                    }

                    // torretta che segue il mouse
                    torretta.alive = true;
                     

                    torretta.distance.X = mouse.X - torretta.position.X;
                    torretta.distance.Y = mouse.Y - torretta.position.Y;
                    // Turret angle points from its position toward the mouse.
                    torretta.rotation = (float)Math.Atan2(torretta.distance.Y, torretta.distance.X);
                    torretta.rectangle = new Microsoft.Xna.Framework.Rectangle((int)torretta.position.X, (int)torretta.position.Y, torretta.texture.Width, torretta.texture.Height);
                    // Origin is half the texture, so the turret rotates about its centre. setShut
                    // copies this origin as the shot's collision radius.
                    torretta.origin = new Microsoft.Xna.Framework.Vector2(torretta.rectangle.Width / 2, torretta.rectangle.Height / 2);

                    for (int i = 0; i < NN; i++)
                    {
                        if (nemici[i].vivo)
                        {
                            // Set before collisions, because the enemy sphere radius is origin.X.
                            nemici[i].origin = new Microsoft.Xna.Framework.Vector2(nemici[i].texture.Width / 2, nemici[i].texture.Height / 2);
                            movimento(i);
                        }
                    }

                    // setto una volta l'oggetto shut
                    if (((mouse1.LeftButton == ButtonState.Pressed && mouse2.LeftButton != ButtonState.Pressed)||
                         tastiera1.IsKeyDown(Keys.Space)&& tastiera2.IsKeyUp(Keys.Space)) && !shut.alive)
                    {
                        // Fires on a fresh left click or Space press, and only when no shot is in
                        // flight.
                        shut.alive = true;
                        setShut();
                    }

                    // movimento dell'oggetto shut e collisione col mirino
                    if (shut.alive)
                    {
                        
                        // Moves first, then checks whether the shot has reached the crosshair.
                        move_shut();
                        collisione_mirino();
                        

                    }

                    // collisioni dei nemici
                    for (int i = 0; i < NN; i++)
                    {
                        if (nemici[i].vivo)
                        {
                            // While a shot exists, enemies are tested only against it. Pacman
                            // contacts are checked only in frames without a shot, so firing pauses
                            // pacman's clearing.
                            if (shut.alive == true)
                            {
                                collisione_nemico(i);
                            }
                            else
                            {
                                if (pacman.vivo)
                                {
                                    collisione_pacman(i);
                                }
                            }
                        }
                    }

                    // strumenti

                    if(score >= 1500 && tastiera1.IsKeyDown(Keys.H) && tastiera2.IsKeyUp(Keys.H)&& pacman.vivo == false)
                    {
                        pacman.vivo = true;
                        score -= 1500;
                    }
                    if(pacman.vivo)
                    {
                        muovi_pacman();
                    }
                    // The bomb costs 10000 score.
                    if (score >= 10000 && tastiera1.IsKeyDown(Keys.B) && tastiera2.IsKeyUp(Keys.B))
                    {
                        score -= 10000;
                        // Zeroed so that conta ends as the number blasted. It is added to morti
                        // before conta_morti reuses it below.
                        conta = 0;
                        for (int i = 0; i < NN; i++)
                        {
                            bomba(i);
                        }
                        morti += conta;
                    }
                    if (vite == 0)
                    {
                        // Game over needs lives at exactly 0.
                        momento = 3;
                    }
                    // Checked after the game-over test, so if both hold in one frame, momento ends
                    // at 4.
                    if (conta_morti() == NN)
                    {
                        momento = 4;
                    }

                    // setto una volta per tutta le varaibili del mirino

                    mirino.alive = true;
                    // Centres the 50 x 50 box on the mouse. A mouse at (400, 300) puts it at (375,
                    // 275).
                    mirino.origin = new Microsoft.Xna.Framework.Vector2(mirino.rectangle.Width / 2, mirino.rectangle.Height / 2);
                    mirino.rectangle.X = mouse.X - mirino.rectangle.Width / 2;
                    mirino.rectangle.Y = mouse.Y - mirino.rectangle.Height / 2;
                    break;

                case 2:

                    // pausa del gioco

                    if (tastiera1.IsKeyDown(Keys.P) && tastiera2.IsKeyUp(Keys.P))
                    {
                        // P again resumes play. The timer restarts counting from its stored value.
                        if (momento == 2)
                        {
                            momento = 1;
                        }

                    }

                    break;
                // End screens do nothing but wait for Escape at the top of Update.
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    // The else-if chain handles one key per frame. M returns to the menu and
                    // resets the page to 1.
                    if(tastiera1.IsKeyDown(Keys.Right)&& tastiera2.IsKeyUp(Keys.Right))
                    {
                        scelta_ist = 2;
                    }
                    else
                    {
                        if (tastiera1.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                        {
                            scelta_ist = 1;
                        }
                        else
                        {
                            if(tastiera1.IsKeyDown(Keys.M)&& tastiera2.IsKeyUp(Keys.M))
                            {
                                momento = 0;
                                scelta_ist = 1;
                            }
                        }

                    }
                    break;

            }


            // Saved after the switch, so the next Update compares its input against this frame's.
            mouse2 = Mouse.GetState();
            tastiera2 = Keyboard.GetState();

            // aggiornamento dei metodi con gameTime
            base.Update(gameTime);
        }

        // metodo che disegna gli oggetti
        protected override void Draw(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Clears the screen each frame before any screen is drawn.
            GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.CornflowerBlue);

            spriteBatch.Begin();

            int i, b;

            // Picks what to draw from momento, matching the states handled in Update.
            switch (momento)
            {
                // menù

                case 0:

                    menu.SimpleDraw(spriteBatch);
                    if (scelta_m == 1)
                    {
                        scelta1.SimpleDraw(spriteBatch);
                    }
                    else
                    {
                        scelta2.SimpleDraw(spriteBatch);
                    }
                    spriteBatch.DrawString(scritte, "Premere esc per uscire  dal gioco", new Microsoft.Xna.Framework.Vector2(220, GraphicsDevice.Viewport.Height - 80), Microsoft.Xna.Framework.Color.White);
                    break;

                    // gioco
                case 1:
                // Play and pause share the drawing; pause only adds the PAUSA label.
                case 2:

                    //disegna lo sfondo
                    sfondo.SimpleDraw(spriteBatch);

                    // disegna torretta
                    if(torretta.alive) torretta.Draw(spriteBatch);


                    // cassoni di disegno con cambiamenti di colore dei nemici 

                    if (shut.alive)
                    {
                        shut.Draw(spriteBatch);
                    }

                    // Enemy colour shows hits left: 5 black, 4 white, 3 green, 2 orange, 1 red. A
                    // first-wave enemy therefore starts green, and other values draw nothing.
                    for (i = 0; i < NN; i++)
                    {
                        if (nemici[i].vivo)
                        {
                            switch (nemici[i].vita)
                            {
                                case 5:
                                    nemici[i].Draw(spriteBatch, Microsoft.Xna.Framework.Color.Black);
                                    break;
                                case 4:
                                    nemici[i].Draw(spriteBatch, Microsoft.Xna.Framework.Color.White);
                                    break;
                                case 3:
                                    nemici[i].Draw(spriteBatch, Microsoft.Xna.Framework.Color.Green);
                                    break;
                                case 2:
                                    nemici[i].Draw(spriteBatch, Microsoft.Xna.Framework.Color.Orange);
                                    break;
                                case 1:
                                    nemici[i].Draw(spriteBatch, Microsoft.Xna.Framework.Color.Red);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // caasso per le esplosioni

                    if (mom_exp == 1)
                    {
                        // All 44 frames are stacked in this single Draw and the flag is cleared.
                        // The explosion lasts one frame, with the last frame on top.
                        for (b = 0; b < exp.Length; b++)
                        {
                            exp[b].SimpleDraw(spriteBatch);
                        }
                        mom_exp = 0;
                    }

                    // disegna pacman
                    if (pacman.vivo == true)
                    {
                        pacman.Draw(spriteBatch, Microsoft.Xna.Framework.Color.White);

                    }

                    // disegna il mirino

                    if (mirino.alive) mirino.SimpleDraw(spriteBatch);


                    // cassoni delle scritte
                    spriteBatch.DrawString(scritte, "Punteggio:", new Microsoft.Xna.Framework.Vector2(GraphicsDevice.Viewport.Width - 300, 10), Microsoft.Xna.Framework.Color.White);
                    // Score is shown under its label in the right-hand column.
                    spriteBatch.DrawString(font, score.ToString(), new Microsoft.Xna.Framework.Vector2(GraphicsDevice.Viewport.Width - 300, 35), Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(scritte, "Tempo:", new Microsoft.Xna.Framework.Vector2(GraphicsDevice.Viewport.Width - 300, 70), Microsoft.Xna.Framework.Color.White);
                    // Minutes, then seconds with two digits and two decimals. For example, minuti
                    // 2 and secondi 5.25 give 2:05.25.
                    spriteBatch.DrawString(s_tempo, minuti.ToString() + ":" + secondi.ToString("00.00"), new Microsoft.Xna.Framework.Vector2(GraphicsDevice.Viewport.Width - 300, 100), Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(life, "Vite : " + vite, new Microsoft.Xna.Framework.Vector2(20, 20), Microsoft.Xna.Framework.Color.White);
                    // Kills are shown out of NN. Enemies removed by pacman or by escaping are not
                    // included.
                    spriteBatch.DrawString(scritte, "Morti:" + morti + " / " + NN, new Microsoft.Xna.Framework.Vector2(GraphicsDevice.Viewport.Width - 300, 150), Microsoft.Xna.Framework.Color.White);
                    
                    //scritta "Pausa"

                    if (momento == 2) spriteBatch.DrawString(pausa, "PAUSA", new Microsoft.Xna.Framework.Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height / 2), Microsoft.Xna.Framework.Color.WhiteSmoke);

                    // cassoni per il disegno degli strumenti pacman e bomba

                    if(pacman.vivo == true || score < 1500)
                    {
                        // Grey while pacman is active or unaffordable, the reverse of the H
                        // purchase condition.
                        s_pacman.Draw(spriteBatch, Microsoft.Xna.Framework.Color.Gray);
                    }
                    else
                    {
                        s_pacman.Draw(spriteBatch, Microsoft.Xna.Framework.Color.Yellow);
                    }

                    // Red once the 10000 needed for a bomb is available.
                    if (score >= 10000)
                    {
                        s_bomba.Draw(spriteBatch, Microsoft.Xna.Framework.Color.Red);
                    }
                    else
                    {
                        s_bomba.Draw(spriteBatch, Microsoft.Xna.Framework.Color.Gray);
                    }
                    break;

                // schermata di game_over

                case 3:

                    // Game over screen repeats the final time and kill count.
                    game_over.SimpleDraw(spriteBatch);
                    spriteBatch.DrawString(scritte, "Tempo:", new Microsoft.Xna.Framework.Vector2(220, 520), Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(s_tempo, minuti.ToString() + ":" + secondi.ToString("00.00"), new Microsoft.Xna.Framework.Vector2(340, 520), Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(scritte, "Uccisioni:", new Microsoft.Xna.Framework.Vector2(220, 590), Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(s_morti, morti.ToString(), new Microsoft.Xna.Framework.Vector2(400, 590), Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(scritte, "Premere esc per uscire", new Microsoft.Xna.Framework.Vector2(220, GraphicsDevice.Viewport.Height - 80), Microsoft.Xna.Framework.Color.White);
                    break;

                    // schermata di vittoria
                case 4:

                    // Victory screen adds the remaining lives.
                    vittoria.SimpleDraw(spriteBatch);
                    spriteBatch.DrawString(scritte, "Tempo:", new Microsoft.Xna.Framework.Vector2(220, 420), Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(s_tempo, minuti.ToString() + ":" + secondi.ToString("00.00"), new Microsoft.Xna.Framework.Vector2(340, 420), Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(scritte, "Uccisioni:", new Microsoft.Xna.Framework.Vector2(220, 490), Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(s_morti, morti.ToString(), new Microsoft.Xna.Framework.Vector2(400, 490), Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(life, "Vite Rimaste : " + vite, new Microsoft.Xna.Framework.Vector2(220, 570), Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(scritte, "Premere esc per uscire", new Microsoft.Xna.Framework.Vector2(220, GraphicsDevice.Viewport.Height - 80), Microsoft.Xna.Framework.Color.White);
                    break;

                case 5:
                    // Draws the selected page; any other value draws nothing.
                    if(scelta_ist == 1)
                    {
                        ist1.SimpleDraw(spriteBatch);
                    }
                    else
                    {
                        if(scelta_ist == 2)
                        {
                            ist2.SimpleDraw(spriteBatch);
                        }
                    }
                    break;
            }
            // Ends the sprite batch begun above, which submits every sprite queued this frame.
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
