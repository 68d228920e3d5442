namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Shows the FullYear flag as a four-digit or a two-digit year.
    /// </summary>
    public class FormatYearConverter : BooleanTypeConverter
    {
        protected override string TrueKey
        {
            get { return "PropValue_FullYear"; }
        }

        protected override string FalseKey
        {
            get { return "PropValue_ShortYear"; }
        }
    }
}
