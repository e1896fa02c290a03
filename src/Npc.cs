/*
 * Declares an empty class; its parameterless constructor sets no state at all.
 */
using Microsoft.Xna.Framework;

namespace PuzzleSlash
{
    class Npc
    {
        public Npc()
        {
        }
    }
}
