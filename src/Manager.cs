/*
 * Runs one side-view scene and a puzzle board. Each Update advances the world, then the player
 * (who is given the monster list), every monster, the shots, the particles and finally the board.
 * Draw renders the scene through a camera centred on the player, then draws the bars and the board
 * in screen space. Sheet and Pixel start null and Game1.LoadContent assigns them. Draw needs them
 * but Update never touches them, so a Manager can be built and updated without a graphics device.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PuzzleSlash
{
    /// <summary>
    /// Holds the world, the player, the monsters, shots, particles and the puzzle board, and
    /// updates and draws them each frame.
    /// </summary>
    public class Manager
    {
        /// <summary>
        /// Shared randomness; AddBlood draws from it for each drop's velocity.
        /// </summary>
        public Random rnd = new Random();

        private World world = new World();
        private Player player = new Player(0);
        private List<Monster> monsterList = new List<Monster>();
        private List<Projectile> projectileList = new List<Projectile>();
        private List<Particle> particleList = new List<Particle>();
        private Grid grid = new Grid(8, 6, new Vector2(256, 200));

        private Texture2D sheet;
        private Texture2D pixel;

        // Side view is drawn this many times larger so the 8-pixel sprites read.
        private float scale = 4f;

        public Manager()
        {
            // At level 0 max health is 0, so the player starts at level 1.
            player.LevelUp();
            player.healthPotions = 3;
            player.magicPotions = 3;

            // One of each type to the right, 80 apart so each is noticed on its own, BOSS last.
            Monster.type[] types = (Monster.type[])Enum.GetValues(typeof(Monster.type));
            for (int i = 0; i < types.Length; i++)
            {
                // Type i gets x = 80·(i+1) and level i+1, so the first type stands at 80 at level
                // 1 and the third at 240 at level 3.
                monsterList.Add(new Monster(this, types[i], 80 * (i + 1), 0, i + 1));
            }
        }

        public void Update(KeyboardState keyboard, KeyboardState keyboardPrev, MouseState mouse, MouseState mousePrev, GameTime gameTime)
        {
            world.Update(gameTime);
            // The player moves before the monsters, so each monster's Update sees this frame's
            // player.
            player.Update(keyboard, keyboardPrev, mouse, mousePrev, gameTime, monsterList);

            for (int i = 0; i < monsterList.Count; i++)
            {
                monsterList[i].Update(player, gameTime);
            }

            // Walked backwards so RemoveAt(i) only shifts entries already visited and none is
            // skipped.
            for (int i = projectileList.Count - 1; i >= 0; i--)
            {
                Projectile shot = projectileList[i];
                shot.Update();

                // Only hostile shots are tested against the player, as an 8x8 box at the shot's
                // corner; a hit removes the shot whatever life it has left.
                if (!shot.Good && new Rectangle((int)shot.x, (int)shot.y, 8, 8).Intersects(player.CollisionRect))
                {
                    player.RemoveHealth(shot.Damage);
                    projectileList.RemoveAt(i);
                }
                else if (shot.Life <= 0)
                {
                    projectileList.RemoveAt(i);
                }
            }

            // A particle whose life reaches zero in its own Update is removed in that same frame.
            for (int i = particleList.Count - 1; i >= 0; i--)
            {
                particleList[i].Update();
                if (particleList[i].Life <= 0)
                {
                    particleList.RemoveAt(i);
                }
            }

            grid.Update(mouse, mousePrev);
        }

        /// <summary>
        /// A few blood drops burst from the player and fall under gravity.
        /// </summary>
        public void AddBlood(Player player)
        {
            for (int i = 0; i < 5; i++)
            {
                Particle blood = new Particle(Particle.type.BLOOD, new Vector2(player.Position, 2), new Vector2(0, 0.05f), 30, 1f, Color.Red, false, 1);
                // x lies in [-0.5, 0.5) and y in (-1, 0], so drops spread sideways and rise before
                // the 0.05 gravity pulls them down.
                blood.Velocity = new Vector2((float)rnd.NextDouble() - 0.5f, -(float)rnd.NextDouble());
                particleList.Add(blood);
            }
        }

        #region Draw
        public void Draw(SpriteBatch spriteBatch)
        {
            Color light = world.LightColour;

            // Side view, following the player.
            Matrix camera = Matrix.CreateTranslation(-player.Position, 0, 0) * Matrix.CreateScale(scale) * Matrix.CreateTranslation(spriteBatch.GraphicsDevice.Viewport.Width / 2, 120, 0);
            // The camera moves the player's x to 0, scales by 4 and puts that point mid-screen at
            // height 120: with an 800-wide viewport, a monster 10 units right of the player lands
            // at 400 + 10·4 = 440.
            spriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.PointClamp, null, null, null, camera);

            world.Draw(spriteBatch);

            // Sprites sit 4 units left of their x so the 8-wide cell is centred on it, and sheet
            // sprites here are tinted by the world light.
            foreach (Monster monster in monsterList)
                DrawCell(spriteBatch, monster.frameX, monster.frameY, new Vector2(monster.x - 4, monster.y), light, monster.left);

            DrawCell(spriteBatch, player.FrameX, player.FrameY, new Vector2(player.Position - 4, 0), light, false);

            // Shots use no offset, matching the corner of their 8x8 hit box.
            foreach (Projectile shot in projectileList)
                DrawCell(spriteBatch, shot.frameX, shot.frameY, new Vector2(shot.x, shot.y), light, shot.Direction < 0);

            foreach (Particle particle in particleList)
            {
                // Dot particles stretch the white pixel by Size; others are sheet cells tinted by
                // their own colour, not the light.
                if (particle.Dot)
                    spriteBatch.Draw(pixel, particle.Position, null, particle.Colour, 0, Vector2.Zero, particle.Size, SpriteEffects.None, 0);
                else
                    DrawCell(spriteBatch, particle.Frame.X, particle.Frame.Y, particle.Position, particle.Colour, particle.Direction < 0);
            }

            spriteBatch.End();

            // Bars and board in screen space.
            spriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.PointClamp);

            DrawBar(spriteBatch, 10, player.Health, player.HealthMax, Color.Red);
            DrawBar(spriteBatch, 20, player.Magic, player.MagicMax, Color.Blue);
            // Progress through the current level: XPLast 100, XPMax 400 and XP 250 give 150 of
            // 300, half full.
            DrawBar(spriteBatch, 30, player.XP - player.XPLast, player.XPMax - player.XPLast, Color.LimeGreen);

            grid.Draw(spriteBatch, sheet);

            spriteBatch.End();
        }

        /// <summary>
        /// Frame (10, 8) selects the source rectangle at (80, 64).
        /// </summary>
        private void DrawCell(SpriteBatch spriteBatch, int frameX, int frameY, Vector2 position, Color colour, bool flip)
        {
            spriteBatch.Draw(sheet, position, new Rectangle(frameX * 8, frameY * 8, 8, 8), colour, 0, Vector2.Zero, 1f, flip ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 0);
        }

        /// <summary>
        /// The fill is 100·value/max pixels in integer maths, so 18 of 36 gives 50; a max of 0
        /// draws no fill rather than dividing by zero.
        /// </summary>
        private void DrawBar(SpriteBatch spriteBatch, int y, int value, int max, Color colour)
        {
            spriteBatch.Draw(pixel, new Rectangle(10, y, 100, 6), Color.Black);
            spriteBatch.Draw(pixel, new Rectangle(10, y, max > 0 ? 100 * value / max : 0, 6), colour);
        }
        #endregion

        #region GETS/SETS
        internal World World
        {
            get { return world; }
        }

        public Player Player
        {
            get { return player; }
        }

        public List<Monster> MonsterList
        {
            get { return monsterList; }
        }

        public List<Projectile> ProjectileList
        {
            get { return projectileList; }
        }

        public List<Particle> ParticleList
        {
            get { return particleList; }
        }

        internal Grid Grid
        {
            get { return grid; }
        }

        public Texture2D Sheet
        {
            get { return sheet; }
            set { sheet = value; }
        }

        public Texture2D Pixel
        {
            get { return pixel; }
            set { pixel = value; }
        }
        #endregion
    }
}
