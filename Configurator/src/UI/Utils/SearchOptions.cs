using System;

namespace Configurator.UI.Utils
{
    /// <summary>
    /// Структура, описывающая параметры поиска.
    /// </summary>
    public struct SearchOptions
    {
        /// <summary>
        /// Область поиска.
        /// </summary>
        public enum SearchArea
        {
            /// <summary>
            /// Текущий документ.
            /// </summary>
            Current = 0,
            /// <summary>
            /// Выделенный фрагмент.
            /// </summary>
            Selection = 1,
            /// <summary>
            /// Все открытые документы.
            /// </summary>
            Opened = 2,
            /// <summary>
            /// Вся конфигурация.
            /// </summary>
            EntireConfiguration = 3
        }

        /// <summary>
        /// Режим поиска.
        /// </summary>
        private SearchMode searchMode;
        /// <summary>
        /// Режим поиска.
        /// </summary>
        public SearchMode SearchMode
        {
            get { return searchMode; }
        }

        /// <summary>
        /// Область поиска.
        /// </summary>
        private SearchArea area;
        /// <summary>
        /// Область поиска.
        /// </summary>
        public SearchArea Area
        {
            get { return area; }
        }

        /// <summary>
        /// Строка поиска.
        /// </summary>
        private String findString;
        /// <summary>
        /// Строка поиска.
        /// </summary>
        public String FindString
        {
            get { return findString; }
        }

        /// <summary>
        /// Выравнивание по регистру.
        /// </summary>
        private bool matchCase;
        /// <summary>
        /// Выравнивание по регистру.
        /// </summary>
        public bool MatchCase
        {
            get { return matchCase; }
        }

        /// <summary>
        /// Только слово целиком.
        /// </summary>
        private bool wholeWords;
        /// <summary>
        /// Только слово целиком.
        /// </summary>
        public bool WholeWords
        {
            get { return wholeWords; }
        }

        /// <summary>
        /// Протяженность области поиска отрицательная.
        /// </summary>
        private bool backward;
        /// <summary>
        /// Протяженность области поиска отрицательная.
        /// </summary>
        public bool Backward
        {
            get { return backward; }
        }

        /// <summary>
        /// Использовать регулярные выражения.
        /// </summary>
        private bool useRegularExpressions;
        /// <summary>
        /// Использовать регулярные выражения.
        /// </summary>
        public bool UseRegularExpressions
        {
            get { return useRegularExpressions; }
        }

        /// <summary>
        /// Создает и инициализирует экземпляр структуры.
        /// </summary>
        /// <param name="searchMode">Режим поиска.</param>
        /// <param name="area">Область поиска.</param>
        /// <param name="findString">Строка поиска.</param>
        /// <param name="matchCase">Выравнивание по регистру.</param>
        /// <param name="wholeWords">Только слово целиком.</param>
        /// <param name="backward">Протяженность области поиска отрицательная.</param>
        /// <param name="useRegularExpressions">Использовать регулярные выражения.</param>
        public SearchOptions(SearchMode searchMode, SearchArea area, string findString,
            bool matchCase, bool wholeWords, bool backward, bool useRegularExpressions)
        {
            this.searchMode = searchMode;
            this.area = area;
            this.findString = findString;
            this.matchCase = matchCase;
            this.wholeWords = wholeWords;
            this.backward = backward;
            this.useRegularExpressions = useRegularExpressions;
        }

        /// <summary>
        /// Признак пустого значения структуры (строка поиска не задана).
        /// </summary>
        public bool IsEmpty
        {
            // A default-constructed value has a null search string, so Empty and any instance
            // built with a null string both count as empty; an empty string does not.
            get { return findString == null; }
        }

        /// <summary>
        /// Пустое значение структуры.
        /// </summary>
        public static SearchOptions Empty
        {
            // All fields are zero or null: mode and area have their zero values, and all flags are
            // false.
            get { return default(SearchOptions); }
        }

        #region Сравнение

        /// <summary>
        /// Оператор проверки эквивалентности двух структур поиска.
        /// </summary>
        /// <param name="first">Первая структура.</param>
        /// <param name="second">Вторая структура.</param>
        /// <returns>
        /// Возвращает значение <c>true</c>, если значения всех полей этих структур совпадают; в
        /// противном случае — <c>false</c>.
        /// </returns>
        public static bool operator ==(SearchOptions first, SearchOptions second)
        {
            // Strings are compared by value with ordinal, case-sensitive equality, regardless of
            // MatchCase.
            return first.searchMode == second.searchMode && first.Area == second.Area &&
                first.FindString == second.FindString && first.MatchCase == second.MatchCase &&
                first.WholeWords == second.WholeWords && first.Backward == second.Backward &&
                first.UseRegularExpressions == second.UseRegularExpressions;
        }

        /// <summary>
        /// Оператор проверки неэквивалентности двух структур поиска.
        /// </summary>
        /// <param name="first">Первая структура.</param>
        /// <param name="second">Вторая структура.</param>
        /// <returns>
        /// Возвращает значение <c>true</c>, если значения хотя бы одного поля этих структур не
        /// совпадают; в противном случае — <c>false</c>.
        /// </returns>
        public static bool operator !=(SearchOptions first, SearchOptions second)
        {
            return !(first == second);
        }

        /// <summary>
        /// Перегрузка метода <see cref="System.Object.Equals"/>.
        /// </summary>
        /// <param name="obj">Объект, с которым производится сравнение.</param>
        /// <returns>
        /// Возвращает <c>true</c>, если экземпляры описываемой структуры эквивалентны; в противном
        /// случае — <c>false</c>.
        /// </returns>
        public override bool Equals(Object obj)
        {
            // Если содержится пустое значение, то вернуть false.
            if (obj == null)
                return false;
            // Если типы не одинаковы, то вернуть false.
            if (typeof(SearchOptions) != obj.GetType())
                return false;
            // Вернуть результат сравнения структур.
            return
                this == (SearchOptions)obj;
        }

        /// <summary>
        /// Перегрузка метода <see cref="System.Object.GetHashCode"/>.
        /// </summary>
        /// <returns>Хеш-код, соответствующий экземпляру структуры.</returns>
        public override int GetHashCode()
        {
            // Базовый код.
            int code = findString != null ? findString.GetHashCode() : 0;
            // Построить по битовому признаку.
            if (matchCase)
                code ^= 0x200;
            // Each flag toggles its own bit above the low bits used by the enum values, which are
            // xored in below.
            if (WholeWords)
                code ^= 0x400;
            if (Backward)
                code ^= 0x800;
            // Приплюсовать идентификаторы перечислимых значений как целые.
            code ^= (int)area ^ (int)searchMode;
            return code;
        }

        #endregion
    }
}
