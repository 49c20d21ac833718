/*
 * Declares an empty class that holds no state and has only a parameterless constructor.
 */
using System.ComponentModel;

namespace Editor
{
    class Selection
    {
        public Selection() { }
    }
}
