/*
 * Enemy on a single horizontal axis that wakes up when the player comes within its aggro range,
 * then walks toward the player, strikes in melee when close, and fires projectiles on its own
 * timer. Its stats scale with level through one multiplier computed in the constructor, after
 * which Image picks a sprite cell and UpdateStats sets speed and boss health, in that order. The
 * Manager it is given supplies the shared Random, the particle and projectile lists it adds to,
 * and the blood effect after a hit.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PuzzleSlash
{
    public class Monster
    {
        Manager manager;

        public float x, y;
        public int frameX, frameY;
        public bool left = true;

        public bool alive = true;
        private bool baited = false;
        private bool canStrike = false;

        private float speed = 0.2f;
        /// <summary>
        /// Overwritten in the constructor by a random 30 to 50.
        /// </summary>
        private int agro = 50;

        private int level;

        private int health;
        private int healthMax;
        private int attack;
        private int magic;

        /// <summary>
        /// Both delays start at 0, so once baited the first melee strike (when in reach) and the
        /// first projectile come on the first update with positive elapsed time.
        /// </summary>
        private double timerMelee;
        private int meleeDelay;
        private double timerRanged;
        private int rangedDelay;

        private float multiplier;
        private float timerMultiplier;

        private int xp;

        private bool hasMelee = true;
        private bool hasRanged = true;

        public type enemy;

        private string name;

        public Monster(Manager manager, type enemy, float x, float y, int level)
        {
            this.manager = manager;

            this.enemy = enemy;
            this.x = x;
            this.y = y;
            this.level = level;

            // Stats grow with the square of the level; for level 2 this is 1 + 4 * 0.12 = 1.48.
            multiplier = 1 + (level * level) * 0.12f;
            // Base cooldown in milliseconds, shrinking as level rises: level 1 gives 16000, level
            // 2 gives 8000.
            timerMultiplier = 8000f / (level * 0.5f);

            // Truncated to int; at level 2 health is (int)7.4 = 7, attack 2, magic 1 and xp 14.
            health = (int)(5 * multiplier);
            healthMax = health;
            attack = (int)(2 * multiplier);
            magic = (int)(1 * multiplier);
            xp = (int)(10 * multiplier);

            // Next's upper bound is exclusive, so aggro range is 30 to 50 inclusive.
            agro = manager.rnd.Next(30, 51);

            // UpdateStats runs after the base health is set because the boss case triples
            // healthMax and refills health from it.
            Image(enemy);

            UpdateStats();
        }

        public void Update(Player player, GameTime gameTime)
        {
            // Distance is signed, so the absolute value makes the range check work on both sides;
            // once set, baited is never cleared here, only through the Baited property.
            if (Math.Abs(Distance(player)) < agro)
            {
                baited = true;
            }

            if (baited)
            {
                timerMelee += gameTime.ElapsedGameTime.TotalMilliseconds;
                timerRanged += gameTime.ElapsedGameTime.TotalMilliseconds;

                // Movement stops while the hitboxes overlap, and each update moves by speed toward
                // the player's position.
                if (!CollisionRect.Intersects(player.CollisionRect))
                {
                    if (player.Position < x)
                        x -= speed;
                    if (player.Position > x)
                        x += speed;
                }

                // Melee reach is 12 units, much shorter than the aggro range.
                if (Math.Abs(Distance(player)) < 12)
                {
                    canStrike = true;
                }
                else canStrike = false;

                // The melee timer keeps running while out of reach, so a strike lands on the first
                // update in reach after the delay has passed.
                if (timerMelee > meleeDelay && canStrike)
                {
                    // Next(1, 3) yields 1 or 2, so the slash appears 9 or 10 units to the left of
                    // x.
                    manager.ParticleList.Add(new Particle(Particle.type.SLASH, new Vector2(x - 8 - manager.rnd.Next(1, 3), -2), Vector2.Zero, 10, 1f, Color.White, false, -1));
                    player.RemoveHealth(attack);
                    // The new delay lies in [T, 3T) for T = timerMultiplier; at level 2 that is
                    // 8000 to 23999 ms.
                    meleeDelay = (int)(timerMultiplier + manager.rnd.Next(0, (int)timerMultiplier * 2));
                    timerMelee = 0;

                    manager.AddBlood(player);
                }

                if (timerRanged > rangedDelay)
                {
                    // Next(3) gives 0 to 2 and Next(-2, 2) gives -2 to 1, since each upper bound
                    // is exclusive.
                    manager.ProjectileList.Add(new Projectile(x - manager.rnd.Next(3) - 4, manager.rnd.Next(-2, 2), 0.6f, 100, magic, 5, manager.ParticleList, -1, false));
                    rangedDelay = (int)(timerMultiplier + manager.rnd.Next(0, (int)timerMultiplier * 2));
                    timerRanged = 0;
                }
            }
            // When the player is at exactly the same x the monster faces left.
            if (player.Position > x)
            {
                left = false;
            }
            else left = true;

            // Y is reset every update, and values 96 to 99 out of 0 to 99 lift the monster to -1
            // for that update only, about a 4 in 100 chance; the collision box moves with it.
            y = 0;
            if (manager.rnd.Next(100) > 95)
            {
                y = -1;
            }
        }

        /// <summary>
        /// An 8 by 8 box horizontally centred on x, with its top at y.
        /// </summary>
        public Rectangle CollisionRect
        {
            get
            {
                return new Rectangle((int)x - 4, (int)y, 8, 8);
            }
        }

        /// <summary>
        /// Positive when the player is to the right, negative when to the left.
        /// </summary>
        public float Distance(Player player)
        {
            return player.Position - x;
        }

        #region Image
        public enum type
        {
            HUMAN,
            ELF,
            UNDEAD,
            ORC,
            ELEMENTAL,
            DEMON,
            GHOST,
            DWARF,
            UNKNOWN,
            BOSS
        }

        /// <summary>
        /// FrameX and frameY select a sprite cell; Next's upper bound is exclusive, so for example
        /// a ghost gets a column from 10 to 15 and a human a row of 0 or 1.
        /// </summary>
        private void Image(type enemy)
        {
            switch (enemy)
            {
                // Also reached by BOSS, which has no case of its own and always gets cell (2, 16).
                default:
                    frameX = 2;
                    frameY = 16;
                    break;

                case type.DEMON:
                    frameX = manager.rnd.Next(5);
                    frameY = 9;
                    break;

                case type.DWARF:
                    frameX = manager.rnd.Next(5);
                    frameY = 4;
                    break;

                case type.ELEMENTAL:
                    frameX = manager.rnd.Next(6);
                    frameY = 7;
                    break;

                case type.ELF:
                    frameX = manager.rnd.Next(5);
                    frameY = 3;
                    break;

                case type.GHOST:
                    frameX = manager.rnd.Next(10, 16);
                    frameY = 7;
                    break;

                case type.HUMAN:
                    frameX = manager.rnd.Next(16);
                    frameY = manager.rnd.Next(2);
                    break;

                case type.ORC:
                    frameX = manager.rnd.Next(8);
                    frameY = 5;
                    break;

                case type.UNDEAD:
                    frameX = manager.rnd.Next(16);
                    frameY = 6;
                    break;

                case type.UNKNOWN:
                    frameX = 7;
                    frameY = 6;
                    break;
            }
        }
        #endregion

        #region UpdateStats
        /// <summary>
        /// Every kind has a case, so the 0.2 field default is always replaced, though DWARF sets
        /// the same value.
        /// </summary>
        private void UpdateStats()
        {
            switch (enemy)
            {
                case type.DEMON:
                    speed = 0.4f;
                    break;

                case type.DWARF:
                    speed = 0.2f;
                    break;

                case type.ELEMENTAL:
                    speed = 0.4f;
                    break;

                case type.ELF:
                    speed = 0.3f;
                    break;

                case type.GHOST:
                    speed = 0.4f;
                    break;

                case type.HUMAN:
                    speed = 0.4f;
                    break;

                case type.ORC:
                    speed = 0.4f;
                    break;

                case type.UNDEAD:
                    speed = 0.1f;
                    break;

                case type.UNKNOWN:
                    speed = 0.4f;
                    break;

                case type.BOSS:
                    speed = 0.05f;
                    // At level 2 a boss goes from 7 to 21 health, filled to the new maximum.
                    healthMax *= 3;
                    health = healthMax;
                    break;
            }
        }
        #endregion

        #region GETS/SETS
        public int Health
        {
            get { return health; }
            set { health = value; }
        }

        public int HealthMax
        {
            get { return healthMax; }
            set { healthMax = value; }
        }

        public int XP
        {
            get { return xp; }
            set { xp = value; }
        }

        public bool Baited
        {
            get { return baited; }
            set { baited = value; }
        }

        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public int Level
        {
            get { return level; }
            set { level = value; }
        }
        #endregion
    }
}
