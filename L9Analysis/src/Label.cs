using Antlr.Runtime;

namespace L9Analysis
{
    /// <summary>
    /// ~&lt;идентификатор метки&gt;:
    /// </summary>
    public class Label : L9Constructon
    {
        /// <summary>
        /// A label has no nested constructions; its span runs from the name token through the
        /// colon.
        /// </summary>
        private string _name;

        /// <summary>
        /// Создаёт объект конструкции "Метка" (~&lt;идентификатор метки&gt;:)
        /// </summary>
        /// <param name="name">Лексема идентификтора метки</param>
        /// <param name="colon">Лексема двоеточия</param>
        public Label(IToken name, IToken colon)
            : base(LocationFactory.Create(name, colon))
        {
            _name = name.Text;
        }

        public string Name
        {
            get { return _name; }
        }
    }
}
