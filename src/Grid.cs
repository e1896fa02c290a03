using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PuzzleSlash
{
    /// <summary>
    /// Holds a width by height array of cell values plus one selected cell.
    /// </summary>
    class Grid
    {
        private int width;
        private int height;

        private int[,] type;
        private Vector2 position;

        private Point sel1;

        private Random rnd;

        public Grid(int width, int height, Vector2 position)
        {
            this.width = width;
            this.height = height;
            this.position = position;

            type = new int[width, height];
            // -1,-1 marks that no cell is selected.
            sel1 = new Point(-1, -1);

            rnd = new Random();
        }

        public int[,] Type
        {
            get { return type; }
            set { type = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Point Selected1
        {
            get { return sel1;}
            set { sel1 = value; }
        }
    }
}
