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

        // Screen pixels from one cell to the next; each cell is drawn 32 pixels square.
        private int cellSize = 36;

        public Grid(int width, int height, Vector2 position)
        {
            this.width = width;
            this.height = height;
            this.position = position;

            type = new int[width, height];
            // -1,-1 marks that no cell is selected.
            sel1 = new Point(-1, -1);

            rnd = new Random();

            // Six cell values, 0 to 5.
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    type[x, y] = rnd.Next(6);
        }

        /// <summary>
        /// A left-button press on a cell selects it; a press outside the board changes nothing.
        /// </summary>
        public void Update(MouseState mouse, MouseState mousePrev)
        {
            if (mouse.LeftButton == ButtonState.Pressed && mousePrev.LeftButton == ButtonState.Released)
            {
                int x = (int)Math.Floor((mouse.X - position.X) / cellSize);
                int y = (int)Math.Floor((mouse.Y - position.Y) / cellSize);

                if (x >= 0 && x < width && y >= 0 && y < height)
                    sel1 = new Point(x, y);
            }
        }

        /// <summary>
        /// Each cell from the sheet cell in row 13 that its value picks; the selected cell is tinted.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Texture2D sheet)
        {
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    Rectangle cell = new Rectangle((int)position.X + x * cellSize, (int)position.Y + y * cellSize, 32, 32);
                    Color colour = (sel1 == new Point(x, y)) ? Color.Gold : Color.White;
                    spriteBatch.Draw(sheet, cell, new Rectangle(type[x, y] * 8, 13 * 8, 8, 8), colour);
                }
            }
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
