/*
 * Holds a table column width as a unit type plus an integer and keeps the integer inside a range
 * chosen by that type. The four value-taking constructors and GetCorrectColumnWidth pass the
 * number through GetCorrectWidthValue, while the parameterless constructor and the property
 * setters store values as given. ToString prints the value with a pixel suffix or a percent sign,
 * and Clone delegates to a shared deep-copy helper.
 */
using System;

namespace Configurator.Configuration.Design
{
    [Serializable]
    public class ColumnWidth : ICloneable
    {
        #region Constants

        /// <summary>
        /// Bounds read by GetCorrectWidthValue: the absolute pair applies only to
        /// WidthType.Absolute, and the percent pair applies to every other type.
        /// </summary>
        public static readonly int MinAbsValue = 5;
        public static readonly int MaxAbsValue = int.MaxValue;
        public static readonly int MinPercValue = 1;
        public static readonly int MaxPercValue = 300;

        #endregion

        #region Constructors

        /// <summary>
        /// The value stays 0, which is below MinAbsValue, because this constructor does not clamp.
        /// </summary>
        public ColumnWidth()
        {
            m_Type = WidthType.Absolute;
            m_Value = 0;
        }

        public ColumnWidth(WidthType type, int value)
        {
            m_Type = type;
            m_Value = GetCorrectWidthValue(value, type);
        }

        /// <summary>
        /// The type is assigned first because the clamp below reads m_Type. Convert.ToInt32 throws
        /// for text that is not an integer. A null string converts to 0, which is then raised to
        /// the type's minimum, for example 5 for Absolute.
        /// </summary>
        public ColumnWidth(WidthType type, string value)
        {
            m_Type = type;
            m_Value = GetCorrectWidthValue(Convert.ToInt32(value), m_Type);
        }

        public ColumnWidth(string value)
        {
            m_Type = WidthType.Absolute;
            m_Value = GetCorrectWidthValue(Convert.ToInt32(value), m_Type);
        }

        public ColumnWidth(int value)
        {
            m_Type = WidthType.Absolute;
            m_Value = GetCorrectWidthValue(value, m_Type);
        }

        #endregion

        #region Properties

        public WidthType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public int Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        #endregion

        #region Private members declaration

        private WidthType m_Type;
        private int m_Value;

        #endregion

        #region static

        /// <summary>
        /// Worked cases: 3 with Absolute becomes 5, 350 with a percent type becomes 300, 0 with a
        /// percent type becomes 1, and 120 with a percent type is returned unchanged.
        /// </summary>
        public static int GetCorrectWidthValue(int widthValue, WidthType type)
        {
            //если абсолютное значение, то допустимо от 5 до int.MaxValue
            //если процентное, то от 1 до 300
            if (type == WidthType.Absolute)
            {
                if (widthValue < MinAbsValue)
                    return MinAbsValue;
                else if (widthValue > MaxAbsValue)
                    return MaxAbsValue;
            }
            else
            {
                if (widthValue < MinPercValue)
                    return MinPercValue;
                else if (widthValue > MaxPercValue)
                    return MaxPercValue;
            }
            return widthValue;
        }
        /// <summary>
        /// Clamps the passed instance in place and returns that same reference, so the caller's
        /// object is modified rather than copied.
        /// </summary>
        public static ColumnWidth GetCorrectColumnWidth(ColumnWidth colWidth)
        {
            ColumnWidth ret = colWidth;
            ret.Value = GetCorrectWidthValue(ret.Value, ret.Type);
            return ret;
        }
        #endregion

        #region Public members

        #region ToString()
        /// <summary>
        /// The suffix is the text stored under Prop_Pixels in Program.Language for Absolute and "%"
        /// for Procent. Any other type leaves it empty, so 120 then prints as "120 " with a
        /// trailing space.
        /// </summary>
        public override string ToString()
        {
            string type = string.Empty;
            if (Type == WidthType.Absolute)
                type = Program.Language["Prop_Pixels"];
            else if (Type == WidthType.Procent)
                type = "%";
            return string.Format("{0} {1}", Value, type);
        }
        #endregion 

        #region ICloneable Members

        public object Clone()
        {
            return Common.CloneableMethods.CreateDeepCopy(this);
        }

        #endregion

        #endregion
    }

}
