/*
 * Holds a lookup of help pages read from the embedded resource Configurator.ContextMap.txt,
 * exposed through a read-only wrapper over the same Hashtable. Initialize fills the table, so
 * lookups made before it find nothing.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Reflection;


namespace Configurator.Utils
{
    public static class HelpStructure
    {
        private static Hashtable _pages;
        private static HashtableWrapper _pagesWrapper;

        static HelpStructure()
        {
           _pages = new Hashtable();
           _pagesWrapper = new HashtableWrapper(_pages);
        }

        public static HashtableWrapper Pages
        {
            get
            {
                return _pagesWrapper;
            }
        }

        public static void Initialize()
        {
            using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Configurator.ContextMap.txt"))
            {
                using (StreamReader sr = new StreamReader(manifestResourceStream))
                {
                    while (!sr.EndOfStream)
                    {
                        // Lines are split on single spaces and only lines with exactly three
                        // fields count: the second field becomes the key and the third the value,
                        // so "a b c" maps b to c.
                        string[] cur = sr.ReadLine().Split(' ');

                        if (cur.Length == 3)
                        {
                            // Hashtable.Add throws on a duplicate key, so a repeated key in the
                            // resource or a second Initialize call raises ArgumentException.
                            _pages.Add(cur[1], cur[2]);
                        }
                    }
                }
            }
        }

        public class HashtableWrapper
        {
            private Hashtable _hashtable;

            public HashtableWrapper(Hashtable hashtable)
            {
                _hashtable = hashtable;
            }

            public string this[string key]
            {
                get
                {
                    // An unknown key yields null rather than throwing.
                    object obj = _hashtable[key];

                    if (obj != null)
                        return (string)obj;

                    return null;
                }
            }

            public bool ContainsKey(string key)
            {
                return _hashtable.ContainsKey(key);
            }
        }
    }
}
