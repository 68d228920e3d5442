using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;

namespace L9Analysis
{
    /// <summary>
    /// The type name is stored as parameters[0], and every later entry is an additional parameter.
    /// </summary>
    public class NewObject : L9Constructon, IExpression
    {
        private readonly List<IExpression> _parameters;

        /// <summary>
        /// With this overload the first parameter plays the role of TypeName, so parameters must
        /// not be empty or TypeName will throw.
        /// </summary>
        public NewObject(IEnumerable<IExpression> parameters, IToken newKeyword, IToken openBracket, IToken closeBracket)
            : base(LocationFactory.Create(newKeyword, closeBracket), parameters.Cast<IL9Construction>())
        {
            _parameters = new List<IExpression>(parameters);
        }

        /// <summary>
        /// Создает экземпляр класса NewObject
        /// </summary>
        /// <param name="typeName">Выражение, описывающее имя типа объекта (идентификтор или строка).</param>
        /// <param name="parameters">Дополнительные параметры, указываемые при копировании</param>
        public NewObject(IExpression typeName, IEnumerable<IExpression> parameters, IToken newKeyword, IToken openBracket, IToken closeBracket)
            : this(new IExpression[] { typeName }.Concat(parameters), newKeyword, openBracket, closeBracket)
        {
        }

        /// <summary>
        /// Создает экземпляр класса NewObject, без вложенных конструкций
        /// </summary>
        /// <param name="typeName">Выражение, описывающее имя типа объекта (идентификтор или строка).</param>
        public NewObject(IExpression typeName, IToken newKeyword)
            : base(LocationFactory.Create(newKeyword, typeName.GetAbsoluteLocation()), typeName)
        {
            // This form has no brackets, so its span runs from the keyword to the end of the type
            // name.
            _parameters = new List<IExpression>() { typeName };
        }

        public IExpression TypeName
        {
            get
            {
                return _parameters[0];
            }
        }

        public IList<IExpression> AdditionalParameters
        {
            get
            {
                // Builds a new list on every call, so changing it does not affect the node.
                return _parameters.Skip(1).ToList();
            }
        }
    }
}
