/*
 * Holds one parsed method header: its name, whether it is a procedure or a function, its
 * parameters, its export and slash flags and its place in the text. It keeps a derived L9Procedure
 * or L9Function in DefinedMethod, rebuilt whenever Name, Parameters or IsProcedure is set.
 * EndsByConstruction decides which later construction closes the block this header opens.
 */
using System.Collections.Generic;

using L9Analysis;

using Configurator.Properties;
using Configurator.UI.Utils.ProgramElements;

namespace Configurator.UI.Utils.L9Structures
{
    public class L9MethodHeader : L9Constructon, IBeginEndConstruction
    {
        List<string> _parameters = new List<string>();
        bool _slash;
        bool _export;
        L9Method _definedMethod;
        string _name;
        bool _isProcedure;

        /// <summary>
        /// The name and kind go straight into fields, and Parameters is set last, so the one
        /// UpdateDefinedMethod call made by that setter sees all three values.
        /// </summary>
        public L9MethodHeader(string name, bool isProcedure, CodeConstructionLocation location, string functionKeyword, IEnumerable<string> parameters, bool export, bool slash) :
            base(location)
        {
            _slash = slash;
            _export = export;
            _name = name;
            _isProcedure = isProcedure;
            FunctionKeyword = functionKeyword;
            Parameters = parameters;
        }

        void UpdateDefinedMethod()
        {
            // A new object is built on every call and replaces the previous one, so a
            // DefinedMethod reference taken earlier goes stale after a later change.
            _definedMethod = IsProcedure ? (L9Method)new L9Procedure(Name, Parameters) : new L9Function(Name, Parameters);
        }

        public bool Slash
        {
            get { return _slash; }
            set { _slash = value; }
        }
        public bool Export
        {
            get { return _export; }
            set { _export = value; }
        }
        public L9Method DefinedMethod
        {
            get { return _definedMethod; }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                UpdateDefinedMethod();
            }
        }
        public IEnumerable<string> Parameters
        {
            // Callers get a read-only wrapper, so the list can only be replaced through the
            // setter, which also rebuilds DefinedMethod.
            get { return _parameters.AsReadOnly(); }
            set
            {
                // A null value becomes an empty list, and any other sequence is copied, so later
                // changes to the caller's collection do not reach this header.
                _parameters = value == null ? new List<string>() : new List<string>(value);
                UpdateDefinedMethod();
            }
        }
        public bool IsProcedure
        {
            get { return _isProcedure; }
            set
            {
                _isProcedure = value;
                UpdateDefinedMethod();
            }
        }
        public string FunctionKeyword { get; set; }
        public OperatorsBlockLength BlockLength
        {
            get { return OperatorsBlockLength.AllDocument; }
        }
        public bool EndsByConstruction(IBeginEndConstruction construction)
        {
            // Any other method header closes this one, whatever its flags.
            if (construction is L9MethodHeader)
            {
                return true;
            }
            // With Slash set, only a BackslashConstruction ends the block; otherwise only an
            // EndMethodConstruction of the same kind does, so a procedure header is not closed by
            // an end-of-function marker.
            if (Slash)
            {
                return construction is BackslashConstruction;
            }
            var iend = construction as EndMethodConstruction;
            return iend != null && iend.IsEndProcedure == _isProcedure;
        }
    }
}
