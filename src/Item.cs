/*
 * Item keeps a reference to a list of items passed in by its creator, plus its kind, and the
 * constructor calls Setup to set per-kind flags from that kind.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PuzzleSlash
{
    class Item
    {
        private List<Item> itemList;

        public enum type
        {
            POTION_HEALTH,
            POTION_MAGIC
        }

        private bool stackable;
        private int amount;

        private type itemType;

        public Item(List<Item> itemList, type itemType)
        {
            this.itemList = itemList;
            this.itemType = itemType;

            Setup();
        }

        /// <summary>
        /// Both listed kinds set stackable to true; a kind without a case leaves stackable false,
        /// and amount is never set here, so it stays 0.
        /// </summary>
        private void Setup()
        {
            switch (itemType)
            {
                case type.POTION_HEALTH:
                    stackable = true;
                    break;

                case type.POTION_MAGIC:
                    stackable = true;
                    break;
            }
        }
    }
}
