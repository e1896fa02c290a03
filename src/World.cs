/*
 * Day and night cycle that blends sky and light colours on a sine wave of elapsed time. Update
 * maps the running timer to a 0 to 1 factor, where 0 is full day and 1 is full night, and lerps
 * each colour pair by it. A full cycle takes 2π × 30000 ms, about 188 seconds. Draw does nothing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PuzzleSlash
{
    class World
    {
        float lerp;

        Random rnd = new Random(1000);

        Color skyColour = Color.LightBlue, lightColour = Color.White;
        Color nightSkyColour = new Color(50, 50, 70), daySkyColour = Color.LightBlue;
        Color dayLightColour = Color.White, nightLightColour = Color.Gray;

        /// <summary>
        /// Starting at -30000 gives sin(-1) ≈ -0.84, so the factor is about 0.08 and play begins in
        /// near-full daylight.
        /// </summary>
        double timer = -30000;

        public World()
        {

        }

        public void Update(GameTime gameTime)
        {
            timer += gameTime.ElapsedGameTime.TotalMilliseconds;
            lerp = (float)timer / 30000;

            lerp = (float)Math.Sin(lerp);

            lerp = 0.5f + (lerp * 0.5f);

            skyColour = Color.Lerp(daySkyColour, nightSkyColour, lerp);
            LightColour = Color.Lerp(dayLightColour, nightLightColour, lerp);
        }

        public void Draw(SpriteBatch spriteBatch)
        {

        }

        public Color SkyColour
        {
            get { return skyColour; }
            set { skyColour = value; }
        }

        public Color LightColour
        {
            get { return lightColour; }
            set { lightColour = value; }
        }
    }
}
