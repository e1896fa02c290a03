/*
 * Models a projectile that moves horizontally and, for some types, drops coloured dots into a
 * particle list it shares with its creator. The constructor stores the caller's values and then
 * picks a sprite cell from the type, so frameX and frameY are set before the first Update. Each
 * Update lowers life by one and moves x by speed times direction, while y never changes here.
 * Types 1 to 5 each add one dot of their own colour whenever the lowered life is a multiple of
 * four; type 0 and every other type add none.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PuzzleSlash
{
    public class Projectile
    {
        /// <summary>
        /// Cell coordinates picked by Image from the type; within this class only the constructor
        /// sets them.
        /// </summary>
        public int frameX;
        public int frameY;

        public float x;
        public float y;

        float speed;

        int life;
        int damage;
        int type;
        /// <summary>
        /// Multiplies speed in Update: 1 moves x by +speed, -1 by -speed, and 0 leaves x in place.
        /// </summary>
        int direction;

        bool good;

        /// <summary>
        /// The caller's own list instance, so dots added in Update show up in it.
        /// </summary>
        List<Particle> particleList;

        public Projectile(float x, float y, float speed, int life, int damage, int type, List<Particle> particleList, int direction, bool good)
        {
            this.x = x;
            this.y = y;
            this.speed = speed;
            this.life = life;
            this.damage = damage;
            this.type = type;
            this.particleList = particleList;
            this.direction = direction;
            this.good = good;

            // Runs after the fields are stored, so type already holds the passed value when the
            // cell is chosen.
            Image();
        }

        private void Image()
        {
            // Example: type 3 gives cell (0, 10), while type 6 or -1 falls through to the default
            // cell (6, 7).
            switch (type)
            {
                case 0:
                    frameX = 12;
                    frameY = 5;
                    break;
                case 1:
                    frameX = 0;
                    frameY = 9;
                    break;
                case 2:
                    frameX = 0;
                    frameY = 11;
                    break;
                case 3:
                    frameX = 0;
                    frameY = 10;
                    break;
                case 4:
                    frameX = 0;
                    frameY = 8;
                    break;
                case 5:
                    frameX = 0;
                    frameY = 12;
                    break;
                default:
                    frameX = 6;
                    frameY = 7;
                    break;
            }
        }

        /// <summary>
        /// Life is never checked here, so repeated calls keep taking it below zero.
        /// </summary>
        public void Update()
        {
            life--;
            // Example: with speed 2.5 and direction -1, x goes from 100 to 97.5.
            x += speed * direction;
            switch (type)
            {
                case 1:
                    // Tested after the decrement, so a life starting at 20 gives its first dot on
                    // the fourth call (life 16). Dots keep coming past zero too, since -4 % 4 is
                    // also 0.
                    if (life % 4 == 0)
                    {
                        // Spawned at an offset of 2 and 4 from the projectile's position; the five
                        // cases differ only in colour.
                        particleList.Add(new Particle(Particle.type.DOT,
                                                      new Vector2(x + 2, y + 4),
                                                      new Vector2(0, 0.01f),
                                                      20, 1, Color.Red,
                                                      true, 1));
                    }
                    break;
                case 2:
                    if (life % 4 == 0)
                    {
                        particleList.Add(new Particle(Particle.type.DOT,
                                                      new Vector2(x + 2, y + 4),
                                                      new Vector2(0, 0.01f),
                                                      20, 1, Color.LightBlue,
                                                      true, 1));
                    }
                    break;
                case 3:
                    if (life % 4 == 0)
                    {
                        particleList.Add(new Particle(Particle.type.DOT,
                                                      new Vector2(x + 2, y + 4),
                                                      new Vector2(0, 0.01f),
                                                      20, 1, Color.LimeGreen,
                                                      true, 1));
                    }
                    break;
                case 4:
                    if (life % 4 == 0)
                    {
                        particleList.Add(new Particle(Particle.type.DOT,
                                                      new Vector2(x + 2, y + 4),
                                                      new Vector2(0, 0.01f),
                                                      20, 1, Color.Yellow,
                                                      true, 1));
                    }
                    break;
                case 5:
                    if (life % 4 == 0)
                    {
                        particleList.Add(new Particle(Particle.type.DOT,
                                                      new Vector2(x + 2, y + 4),
                                                      new Vector2(0, 0.01f),
                                                      20, 1, Color.Magenta,
                                                      true, 1));
                    }
                    break;
            }
        }

        /// <summary>
        /// Setting Life also shifts when the next dot appears, since emission tests life modulo
        /// four.
        /// </summary>
        public int Life
        {
            get { return life; }
            set { life = value; }
        }

        public int Damage
        {
            get { return damage; }
            set { damage = value; }
        }

        public bool Good
        {
            get { return good; }
            set { good = value; }
        }

        public int Direction
        {
            get { return direction; }
            // A new direction takes effect on the next Update; for example, setting -1 reverses
            // the motion.
            set { direction = value; }
        }
    }
}
