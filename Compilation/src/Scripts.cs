/*
 * Typed list of Script objects used as a batch for one build.
 */
using System.Collections.Generic;



namespace Compilation
{
    internal class Scripts : List<Script>
    {
        public Scripts()
            : base()
        {
        }
        /// <summary>
        /// Copies references to the same Script objects into the new list; the Clear call finds it
        /// already empty.
        /// </summary>
        public Scripts(Scripts scripts)
        {
            this.Clear();
            foreach (Script script in scripts)
            {
                this.Add(script);
            }
        }
    }
}
