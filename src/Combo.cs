/*
 * Immutable value holder: the constructor sets an int type, an int total and a float multiplier
 * once, and read-only properties expose them with no checks or derived values.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PuzzleSlash
{
    class Combo
    {
        private int type;
        private int total;
        private float multiplier;

        public Combo(int type, int total, float multiplier)
        {
            this.type = type;
            this.total = total;
            this.multiplier = multiplier;
        }

        public int Type
        {
            get { return type; }
        }

        public int Total
        {
            get { return total; }
        }

        public float Multiplier
        {
            get { return multiplier; }
        }
    }
}
