/*
 * Player on a single horizontal axis whose Update runs once per frame: it decays the shield, uses
 * items on number-key presses, moves with A and D while resolving overlap with monsters, levels up
 * when xp passes its threshold and regains magic over time. RemoveHealth is the damage entry point
 * and drains shieldBonus before health. All stats start at zero, so health and its maximum stay 0
 * until the first LevelUp, which the first Update with any positive xp triggers because xpMax
 * starts at 0.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PuzzleSlash
{
    public class Player
    {
        private string name;

        private int level;
        private int attackPower;
        private int magicPower;
        private int defencePower;

        private int health;
        private int healthMax;
        private int magic;
        private int magicMax;
        
        public int xp;
        public int xpMax;
        public int xpLast;

        private int money;

        private int selected;
        private int shieldBonus;

        private float position;
        private float speed = 0.6f;

        private int frameX;
        private int frameY;

        /// <summary>
        /// Set during one Update and read in the next, so contact with a monster on the right
        /// blocks rightward movement for the following frame.
        /// </summary>
        bool colRight = false;

        double timer;
        double shieldTimer;

        List<Item> itemList = new List<Item>();

        int levelPoints;

        public int healthPotions;
        public int magicPotions;

        public Player(float position)
        {
            this.position = position;
        }

        public void Update(KeyboardState keyboard, KeyboardState keyboardPrev, MouseState mouse, MouseState mousePrev, GameTime gameTime, List<Monster> monsterList)
        {
            //Equipment/Updates
            shieldTimer += gameTime.ElapsedGameTime.TotalMilliseconds;

            // Every 3 seconds the shield loses a quarter, truncated: 100 becomes 75, then 56, then
            // 42, and a shield of 1 drops straight to 0.
            if (shieldTimer > 3000)
            {
                shieldTimer = 0;
                shieldBonus = (int)(shieldBonus * 0.75f);
            }

            // The shield can never exceed maximum health.
            if (shieldBonus > healthMax)
            {
                shieldBonus = healthMax;
            }

            // Each key fires only on the frame it goes down; UseItem acts only on 1 and 2, so keys
            // 3 to 9 have no effect.
            if (keyboard.IsKeyDown(Keys.D1) && keyboardPrev.IsKeyUp(Keys.D1))
                UseItem(1);

            if (keyboard.IsKeyDown(Keys.D2) && keyboardPrev.IsKeyUp(Keys.D2))
                UseItem(2);

            if (keyboard.IsKeyDown(Keys.D3) && keyboardPrev.IsKeyUp(Keys.D3))
                UseItem(3);

            if (keyboard.IsKeyDown(Keys.D4) && keyboardPrev.IsKeyUp(Keys.D4))
                UseItem(4);

            if (keyboard.IsKeyDown(Keys.D5) && keyboardPrev.IsKeyUp(Keys.D5))
                UseItem(5);

            if (keyboard.IsKeyDown(Keys.D6) && keyboardPrev.IsKeyUp(Keys.D6))
                UseItem(6);

            if (keyboard.IsKeyDown(Keys.D7) && keyboardPrev.IsKeyUp(Keys.D7))
                UseItem(7);

            if (keyboard.IsKeyDown(Keys.D8) && keyboardPrev.IsKeyUp(Keys.D8))
                UseItem(8);

            if (keyboard.IsKeyDown(Keys.D9) && keyboardPrev.IsKeyUp(Keys.D9))
                UseItem(9);

            //Movement + Collision
            if (keyboard.IsKeyDown(Keys.A))
            {
                position -= speed;
            }
            // A always moves left, but D is refused while the previous frame found a monster on
            // the right.
            if (colRight == false && keyboard.IsKeyDown(Keys.D))
            {
                position += speed;
            }

            // Cleared before the monster scan so the flag reflects only this frame's overlaps.
            colRight = false;

            for (int i = 0; i < monsterList.Count; i++)
            {
                Monster monster = monsterList[i];
                if (monster.CollisionRect.Intersects(CollisionRect))
                {
                    // A monster at exactly the player's x neither blocks nor pushes.
                    if (monster.x > position)
                    {
                        colRight = true;
                    }
                    else if (monster.x < position)
                    {
                        // An overlapping monster on the left pushes the player right by its own
                        // speed each frame.
                        position += monster.Speed;
                    }
                }
            }

            // Only one level is gained per update, so xp past several thresholds is worked off
            // over consecutive frames.
            if (xp > xpMax)
            {
                LevelUp();
            }

            timer += gameTime.ElapsedGameTime.TotalMilliseconds;
            if (timer > 5000)
            {
                timer = 0;
                // Every 5 seconds magic regains 1 plus half of magicPower, truncated and capped at
                // magicMax; magicPower 3 gives (int)2.5 = 2.
                magic += (int)(1 + magicPower * 0.5f);
                if (magic > magicMax)
                    magic = magicMax;
            }
        }

        public void LevelUp()
        {
            // Xp is not reduced on levelling; xpLast keeps the threshold just passed so progress
            // can be measured from it.
            xpLast = xpMax;

            // Raises xp to the old threshold when LevelUp is called directly before xp has reached
            // it.
            if (xp < xpMax)
                xp = xpMax;

            level++;
            levelPoints += 2;

            // Thresholds grow with the square of the new level: 100 at level 1, 400 at level 2.
            xpMax = (level * level) * 100;
            // At level 2 with defencePower 3 this is (int)(20 + 13.5) = 33, and health and magic
            // are then refilled to the new maxima.
            healthMax = (int)((level * 10) + (defencePower * defencePower * 1.5f));
            magicMax = (int)((level * 10) + (magicPower * magicPower * 1.5f));

            health = healthMax;
            magic = magicMax;
        }

        /// <summary>
        /// A potion refills the stat to its maximum only if at least one is held; any other number
        /// does nothing.
        /// </summary>
        public void UseItem(int item)
        {
            if (item == 1)
            {
                if (healthPotions >= 1)
                {
                    healthPotions -= 1;
                    health = healthMax;
                }
            }
            if (item == 2)
            {
                if (magicPotions >= 1)
                {
                    magicPotions -= 1;
                    magic = magicMax;
                }
            }
        }

        #region CollisionRect
        /// <summary>
        /// An 8 by 8 box horizontally centred on position with its top at 0, matching the monster's
        /// box at y = 0.
        /// </summary>
        public Rectangle CollisionRect
        {
            get
            {
                return new Rectangle((int)position - 4, 0, 8, 8);
            }
        }
        #endregion

        public void RemoveHealth(int amount)
        {
            //Takes Damage, use shield first
            int damage = 0;
            // The shield absorbs the hit first: shield 10 taking 4 leaves 6 and no damage.
            if (shieldBonus >= 0)
            {
                shieldBonus -= amount;
            }
            // Overflow passes to health: shield 5 taking 8 goes to -3, so 3 damage is dealt and
            // the shield is reset to 0.
            if (shieldBonus < 0)
            {
                damage = shieldBonus * -1;
                shieldBonus = 0;
            }
            health -= damage;

            // Health is clamped at 0 and never goes negative.
            if (health < 0)
            {
                health = 0;
            }
        }

        #region GETS/SETS
        public float Position
        {
            get { return position; }
            set { position = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public int AttackPower
        {
            get { return attackPower; }
            set { attackPower = value; }
        }

        public int MagicPower
        {
            get { return magicPower; }
            set { magicPower = value; }
        }

        public int DefencePower
        {
            get { return defencePower; }
            set { defencePower = value; }
        }

        public int Health
        {
            get { return health; }
            set { health = value; }
        }

        public int Magic
        {
            get { return magic; }
            set { magic = value; }
        }

        public int HealthMax
        {
            get { return healthMax; }
            set { healthMax = value; }
        }

        public int MagicMax
        {
            get { return magicMax; }
            set { magicMax = value; }
        }

        public int XP
        {
            get { return xp; }
            set { xp = value; }
        }

        public int XPMax
        {
            get { return xpMax; }
            set { xpMax = value; }
        }

        public int XPLast
        {
            get { return xpLast; }
            set { xpLast = value; }
        }

        public int Money
        {
            get { return money; }
            set { money = value; }
        }

        public int Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public int ShieldBonus
        {
            get { return shieldBonus; }
            set { shieldBonus = value; }
        }

        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public int FrameX
        {
            get { return frameX; }
            set { frameX = value; }
        }

        public int FrameY
        {
            get { return frameY; }
            set { frameY = value; }
        }

        public double ShieldTimer
        {
            get { return shieldTimer; }
            set { shieldTimer = value; }
        }

        public int LevelPoints
        {
            get { return levelPoints; }
            set { levelPoints = value; }
        }
        #endregion
    }
}
