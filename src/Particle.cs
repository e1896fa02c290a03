/*
 * Short-lived visual effect that carries a kind, a position, a velocity that gravity accelerates,
 * a life countdown and drawing settings such as size, colour, dot flag, sprite cell and direction.
 * The constructor picks the sprite cell from the kind; every later change comes from Update or the
 * public properties. Update lowers life by one and moves the particle one step. Velocity always
 * starts at zero, so any initial motion must be set through the Velocity property after
 * construction.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PuzzleSlash
{
    public class Particle
    {
        public enum type
        {
            DOT,
            BLOOD,
            SLASH,
            FIRE,
            ICE, 
            POISON,
            LIGHT,
            DARK
        }

        // One source for all particles, so a burst made in the same instant still varies.
        private static Random rnd = new Random();

        private type part;
        private Vector2 position;
        private Vector2 velocity = Vector2.Zero;
        private Vector2 gravity = Vector2.Zero;

        private float size;
        private int life;
        private Color colour;
        private bool dot = true;
        private Point frame = Point.Zero;

        private int direction = 1;

        public Particle(type part, Vector2 position, Vector2 gravity, int life, float size, Color colour, bool dot, int direction)
        {
            this.part = part;
            this.position = position;
            this.gravity = gravity;
            this.life = life;
            this.size = size;
            this.colour = colour;
            this.dot = dot;
            this.direction = direction;

            switch (part)
            {
                case type.SLASH:
                    // SLASH always uses the fixed cell (10, 8).
                    frame = new Point(10, 8);
                    break;

                case type.BLOOD:
                    // BLOOD picks column 0 to 4 at random in row 5; any other kind keeps cell (0,
                    // 0).
                    frame = new Point(rnd.Next(5), 5);
                    break;
            }
        }

        /// <summary>
        /// One step per call: life counts down and can go below zero, since nothing here stops the
        /// particle when life runs out.
        /// </summary>
        public void Update()
        {
            life--;

            // Gravity is added before moving, so it already shifts the particle on the first step;
            // with gravity (0, 0.1) and zero velocity, three updates move it 0.1 + 0.2 + 0.3 = 0.6
            // down.
            velocity += gravity;
            position += velocity;
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        public int Life
        {
            get { return life; }
            set { life = value; }
        }

        public float Size
        {
            get { return size; }
            set { size = value; }
        }

        public Point Frame
        {
            get { return frame; }
            set { frame = value; }
        }

        public Vector2 Gravity
        {
            get { return gravity; }
            set { gravity = value; }
        }

        public Color Colour
        {
            get { return colour; }
            set { colour = value; }
        }

        public bool Dot
        {
            get { return dot; }
            set { dot = value; }
        }

        public int Direction
        {
            get { return direction; }
            set { direction = value; }
        }
    }
}
