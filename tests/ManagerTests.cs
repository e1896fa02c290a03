/*
 * Checks the game's rules by stepping a Manager with synthetic keyboard, mouse and time states,
 * then inspecting the player, monsters, shots, particles, world colours and board. Frame sends one
 * update; Wait chains 100 ms frames. Tests set up cases by changing the lists or player fields
 * directly between frames.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PuzzleSlash.Tests
{
    /// <summary>
    /// Drives the game through Manager.Update, as Game1 does each frame.
    /// </summary>
    public class ManagerTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each starts from a fresh Manager with the player
        /// at level 1.
        /// </summary>
        Manager manager = new Manager();

        void Frame(Keys key = Keys.None, Keys keyPrev = Keys.None, int milliseconds = 16, MouseState mouse = new MouseState())
        {
            // Only elapsed time is set; the previous mouse is always released. A key given as both
            // key and keyPrev counts as held, not newly pressed.
            manager.Update(new KeyboardState(key), new KeyboardState(keyPrev), mouse, new MouseState(), new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds)));
        }

        void Wait(int milliseconds)
        {
            // Rounds up to whole 100 ms frames: Wait(3000) runs 30 frames, Wait(150) two.
            for (int time = 0; time < milliseconds; time += 100)
                Frame(milliseconds: 100);
        }

        [Fact]
        public void WalkingMovesBySpeedAndAMonsterInFrontBlocksD()
        {
            Player player = manager.Player;
            // From 0, one D frame moves exactly Speed and one A frame walks back to 0.
            Frame(Keys.D);
            Assert.Equal(player.Speed, player.Position);
            Frame(Keys.A);
            Assert.Equal(0f, player.Position);

            // A level-1 UNDEAD at 6 blocks the way, so the second D leaves the player at Speed.
            manager.MonsterList.Add(new Monster(manager, Monster.type.UNDEAD, 6, 0, 1));
            Frame(Keys.D);
            Frame(Keys.D);
            Assert.Equal(player.Speed, player.Position);
        }

        [Fact]
        public void PotionKeysRefillOncePerPressWhilePotionsRemain()
        {
            Player player = manager.Player;
            player.Health = 1;
            player.healthPotions = 1;
            // Held in both frames, so no potion is used.
            Frame(Keys.D1, Keys.D1);
            Assert.Equal(1, player.Health);
            Frame(Keys.D1);
            Assert.Equal(player.HealthMax, player.Health);
            Assert.Equal(0, player.healthPotions);
            player.Health = 1;
            // With no potions left, the key does nothing.
            Frame(Keys.D1);
            Assert.Equal(1, player.Health);

            player.Magic = 1;
            player.magicPotions = 1;
            Frame(Keys.D2);
            Assert.Equal(player.MagicMax, player.Magic);
            Assert.Equal(0, player.magicPotions);
        }

        [Fact]
        public void XPPastTheThresholdLevelsUpOnceAFrame()
        {
            Player player = manager.Player;
            // Reaching XPMax exactly keeps level 1.
            player.XP = player.XPMax;
            Frame();
            Assert.Equal(1, player.Level);

            player.DefencePower = 2;
            // Even a huge total gains one level per frame; thresholds run 100, 400, 900, and with
            // DefencePower 2, level 3 has 36 maximum health and refills to it.
            player.XP = 10000;
            Frame();
            Assert.Equal(2, player.Level);
            Assert.Equal(100, player.XPLast);
            Assert.Equal(400, player.XPMax);
            Frame();
            Assert.Equal(3, player.Level);
            Assert.Equal(900, player.XPMax);
            Assert.Equal(36, player.HealthMax);
            Assert.Equal(36, player.Health);
        }

        [Fact]
        public void DamageTakesTheShieldFirstAndHealthStopsAtZero()
        {
            Player player = manager.Player;
            player.ShieldBonus = 3;
            // The shield absorbs 3 of the 5; the other 2 come off health.
            player.RemoveHealth(5);
            Assert.Equal(0, player.ShieldBonus);
            Assert.Equal(player.HealthMax - 2, player.Health);
            // Overkill leaves health at 0, never negative.
            player.RemoveHealth(50);
            Assert.Equal(0, player.Health);
        }

        [Fact]
        public void ShieldDecaysAfterThreeSecondsAndMagicRegainsAfterFiveUpToItsMax()
        {
            Player player = manager.Player;
            player.ShieldBonus = 8;
            player.Magic = 5;
            player.MagicPower = 4;
            // 30 frames leave the shield untouched; the next 100 ms frame takes it from 8 to 6.
            Wait(3000);
            Assert.Equal(8, player.ShieldBonus);
            Wait(100);
            Assert.Equal(6, player.ShieldBonus);
            // By 5.1 s magic has risen from 5 to 8, and another 5.1 s tops it at MagicMax without
            // passing it.
            Wait(2000);
            Assert.Equal(8, player.Magic);
            Wait(5100);
            Assert.Equal(player.MagicMax, player.Magic);
        }

        [Fact]
        public void MonsterStatsGrowWithLevelAndTheBossTriplesHealth()
        {
            // At level 2 an ORC has 7 health and gives 14 XP; a BOSS of that level has three times
            // the health and starts full.
            Monster orc = new Monster(manager, Monster.type.ORC, 0, 0, 2);
            Assert.Equal(7, orc.HealthMax);
            Assert.Equal(14, orc.XP);

            Monster boss = new Monster(manager, Monster.type.BOSS, 0, 0, 2);
            Assert.Equal(21, boss.HealthMax);
            Assert.Equal(21, boss.Health);
            Assert.Equal(Monster.type.BOSS, manager.MonsterList.Last().enemy);
        }

        [Fact]
        public void AMonsterNearStrikesAndShootsAndOneFarAwayDoesNeither()
        {
            Player player = manager.Player;
            // Clearing the constructor's monsters leaves only these ORCs; the one at 200 neither
            // shoots nor strikes.
            manager.MonsterList.Clear();
            manager.MonsterList.Add(new Monster(manager, Monster.type.ORC, 200, 0, 1));
            Frame();
            Assert.Empty(manager.ProjectileList);
            Assert.Empty(manager.ParticleList);

            // Noticed, but out of reach of a strike.
            manager.MonsterList.Add(new Monster(manager, Monster.type.ORC, 20, 0, 1));
            // The ORC at 20 fires one shot but neither hurts the player nor spawns particles.
            Frame();
            Assert.Single(manager.ProjectileList);
            Assert.Empty(manager.ParticleList);
            Assert.Equal(player.HealthMax, player.Health);

            manager.MonsterList.Add(new Monster(manager, Monster.type.ORC, 8, 0, 1));
            // At 8 a strike lands: health drops and particles with frame (10, 8) and with frame
            // row 5 appear.
            Frame();
            Assert.True(player.Health < player.HealthMax);
            Assert.Contains(manager.ParticleList, p => p.Frame == new Point(10, 8));
            Assert.Contains(manager.ParticleList, p => p.Frame.Y == 5);
        }

        [Fact]
        public void ShotsHitThePlayerRunOutAndLeaveTrails()
        {
            Player player = manager.Player;
            // This shot overlaps the player but is flagged good, so it does no harm.
            manager.ProjectileList.Add(new Projectile(4, 0, 0.6f, 100, 3, 5, manager.ParticleList, -1, true));
            Frame();
            Assert.Equal(player.HealthMax, player.Health);
            manager.ProjectileList.Clear();

            // Flagged hostile, the same shot deals its 3 damage and is removed on contact.
            manager.ProjectileList.Add(new Projectile(4, 0, 0.6f, 100, 3, 5, manager.ParticleList, -1, false));
            Frame();
            Assert.Equal(player.HealthMax - 3, player.Health);
            Assert.Empty(manager.ProjectileList);

            // Far away with life 1, the shot is gone after one frame.
            manager.ProjectileList.Add(new Projectile(-100, 0, 0.6f, 1, 3, 5, manager.ParticleList, -1, false));
            Frame();
            Assert.Empty(manager.ProjectileList);
            manager.ParticleList.Clear();

            manager.ProjectileList.Add(new Projectile(-100, 0, 0.6f, 100, 3, 5, manager.ParticleList, -1, false));
            // The two shots differ only in their sixth argument, 5 and 0; eight frames later
            // exactly two particles exist.
            manager.ProjectileList.Add(new Projectile(-100, 0, 0.6f, 100, 3, 0, manager.ParticleList, -1, false));
            for (int i = 0; i < 8; i++)
                Frame();
            Assert.Equal(2, manager.ParticleList.Count);
        }

        [Fact]
        public void BloodFallsUnderGravityAndIsRemovedWhenItsLifeRunsOut()
        {
            manager.AddBlood(manager.Player);
            Particle blood = manager.ParticleList[0];
            Vector2 position = blood.Position;
            Vector2 velocity = blood.Velocity;
            // One frame adds gravity to the velocity first, then moves by the new velocity.
            Frame();
            Assert.Equal(velocity + blood.Gravity, blood.Velocity);
            Assert.Equal(position + blood.Velocity, blood.Position);
            Assert.True(blood.Gravity.Y > 0);

            // The drop is removed in the same frame its life reaches zero.
            while (blood.Life > 0)
                Frame();
            Assert.DoesNotContain(blood, manager.ParticleList);
        }

        [Fact]
        public void TheSkyTurnsFromDayTowardNight()
        {
            Color day = manager.World.SkyColour;
            // After 600 frames of 100 ms, the sky's blue has dropped by more than 100 and the
            // light's red is below white.
            Wait(60000);
            Assert.True(manager.World.SkyColour.B < day.B - 100);
            Assert.True(manager.World.LightColour.R < Color.White.R);
        }

        [Fact]
        public void TheBoardIsFilledAndAPressOnACellSelectsIt()
        {
            Grid grid = manager.Grid;
            // Every cell holds a type from 0 to 5, and the board is not one type throughout.
            int[] values = grid.Type.Cast<int>().ToArray();
            Assert.All(values, value => Assert.InRange(value, 0, 5));
            Assert.True(values.Distinct().Count() > 1);

            // A new left press 40 right of and 80 below the board position selects cell (1, 2).
            Frame(mouse: new MouseState((int)grid.Position.X + 40, (int)grid.Position.Y + 80, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
            Assert.Equal(new Point(1, 2), grid.Selected1);

            // A press 5 pixels left of the board keeps the selection.
            Frame(mouse: new MouseState((int)grid.Position.X - 5, (int)grid.Position.Y, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
            Assert.Equal(new Point(1, 2), grid.Selected1);
        }
    }
}
