/*
 * Joins error messages into one text block, one error per line separated by CRLF. An empty list
 * gives an empty string.
 */
using System;
using System.Collections.Generic;



namespace Compilation
{
    public class CompilationErrorList : List<CompilationError>
    {
        public override string ToString()
        {
            if (this.Count == 0)
            {
                return String.Empty;
            }

            // The first item starts the string so that no separator comes before it; three errors
            // produce two CRLFs.
            string s = this[0].ToString();
            for (int i = 1; i < this.Count; i++)
			{
				s +=  "\r\n" + this[i].ToString();
			}
            
            return s;
        }
    }
}
