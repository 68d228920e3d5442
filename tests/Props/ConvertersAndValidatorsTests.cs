/*
 * Checks the property grid's converters and validators directly, with no grid. Converters must
 * show values in the interface language and read that text back. Validators must sort values into
 * valid, invalid or possibly mistaken. Validators that judge a value by its context get the owning
 * model object as their second argument: a requisite in a table, a table column, or a button in a
 * document.
 */
using System.ComponentModel;
using Configurator;
using Configurator.Configuration;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.Validators;
using Xunit;
using Category = Configurator.UI.Components.PropertyGridEx.ValueValidationResult.ValidationResultCategory;
using View = Configurator.Configuration.View;

namespace Tests.Props
{
    public class ConvertersAndValidatorsTests
    {
        /// <summary>
        /// Each test loads the settings and the interface language, because the expected texts
        /// below are read from Program.Language rather than written out.
        /// </summary>
        public ConvertersAndValidatorsTests()
        {
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
        }

        [Fact]
        public void ConvertersShowValuesInTheInterfaceLanguageAndReadThemBack()
        {
            var boolean = new BooleanTypeConverter();
            Assert.Equal(Program.Language["PropValue_True"], boolean.ConvertToString(true));
            Assert.Equal(false, boolean.ConvertFromString(Program.Language["PropValue_False"]));
            Assert.Equal(Program.Language["PropValue_FullYear"], new FormatYearConverter().ConvertToString(true));

            var alignment = new EnumTypeConverter(typeof(VerticalAlignment));
            Assert.Equal(Program.Language["Prop_VerticalAlign_Bottom"], alignment.ConvertToString(VerticalAlignment.Bottom));
            Assert.Equal(VerticalAlignment.Center, alignment.ConvertFromString(Program.Language["Prop_VerticalAlign_Center"]));

            var views = new ViewTypeConverter();
            // Text of the form "<id> caption" reads as a dictionary view, with the id taken from
            // the angle brackets. Text without brackets becomes a plain text view of the whole
            // string.
            Assert.Equal(new View(ViewType.Dictionary, "Doc"), views.ConvertFromString("<Doc> Document"));
            Assert.Equal(new View(ViewType.Text, "Plain text"), views.ConvertFromString("Plain text"));

            var typeNames = new TypeNameConverter();
            // The displayed name of a configuration type must differ from its stored name and
            // convert back to it. A simple type such as Number must also survive the round trip.
            string catalogName = typeNames.ConvertToString("Catalog.Goods");
            Assert.NotEqual("Catalog.Goods", catalogName);
            Assert.Equal("Catalog.Goods", typeNames.ConvertFromString(catalogName));
            Assert.Equal("Number", typeNames.ConvertFromString(typeNames.ConvertToString("Number")));

            var widths = new ColumnWidthConverter();
            // A trailing percent sign gives a percentage width and a bare number gives an absolute
            // one. The space before the sign is accepted.
            var percent = (ColumnWidth)widths.ConvertFromString("25 %");
            var pixels = (ColumnWidth)widths.ConvertFromString("40");
            Assert.Equal(new object[] { WidthType.Procent, 25, WidthType.Absolute, 40 },
                new object[] { percent.Type, percent.Value, pixels.Type, pixels.Value });

            var colors = new ColorStringTypeConverter();
            // Six hex digits get a full alpha byte, so #FF0000 reads as 0xFFFF0000. That value
            // exceeds int.MaxValue, so it needs the unchecked cast. Eight digits keep their own
            // alpha (0x80 here) and print back unchanged.
            Assert.Equal(unchecked((int)0xFFFF0000), colors.ConvertFromString("#FF0000"));
            Assert.Equal("#80FF0000", colors.ConvertToString(colors.ConvertFromString("#80FF0000")));
        }

        [Fact]
        public void ValidatorsRefuseValuesOutOfRangeMalformedOrTakenAndWarnOfElementsOutOfSight()
        {
            // The range is inclusive: 255 passes and 0 falls below the lower bound 1. A non-number
            // is refused with a result rather than an exception.
            var length = new NumberValueValidator(1, 255);
            Assert.Equal(Category.ValidValue, length.Validate(255, null).Category);
            Assert.Equal(Category.InvalidValue, length.Validate(0, null).Category);
            Assert.Equal(Category.InvalidValue, length.Validate("x", null).Category);

            var guid = new GuidValueValidator();
            Assert.Equal(Category.ValidValue, guid.Validate("11111111-1111-1111-1111-111111111111", null).Category);
            // An empty string counts as valid, so a GUID may be left blank. A truncated one is
            // refused.
            Assert.Equal(Category.ValidValue, guid.Validate("", null).Category);
            Assert.Equal(Category.InvalidValue, guid.Validate("1111-11", null).Category);

            var table = new Table();
            var price = new Requisite { Id = "Price", ColumnName = "A01" };
            var count = new Requisite { Id = "Count", ColumnName = "A02" };
            table.Nodes.Add(price);
            table.Nodes.Add(count);
            // Both requisites sit in the same table, so the validator can see sibling names. The
            // comparison ignores case: a01 given to Count clashes with Price's A01, while Price
            // may keep its own name.
            Assert.Equal(Category.InvalidValue, new ColumnNameValidator().Validate("a01", count).Category);
            Assert.Equal(Category.ValidValue, new ColumnNameValidator().Validate("A01", price).Category);

            var column = new DesignTableBoxColumn("Column1") { MinimalHeight = 10, MaximalHeight = 50 };
            Assert.Equal(Category.InvalidValue, new CellHeightValidator().Validate(60, column).Category);
            // A maximal height of 0 lifts the upper limit, so the 60 that exceeded 50 now passes.
            column.MaximalHeight = 0;
            Assert.Equal(Category.ValidValue, new CellHeightValidator().Validate(60, column).Category);

            var document = new DesignDocument { Width = 240, Height = 268 };
            var button = new DesignButton("Button1") { Width = 80, Height = 24 };
            document.Elements.Add(button);
            var horizontal = new DesignElementLocationValidator(DesignElementLocationValidator.LocationValueType.Horizontal);
            // The document is 240 wide and the button 80 wide. At -20 part of the button stays in
            // sight. At 240 it spans 240 to 320, and at -80 it spans -80 to 0, so it is wholly
            // outside in both cases. Those two are flagged as possibly mistaken, not refused.
            Assert.Equal(Category.ValidValue, horizontal.Validate(-20, button).Category);
            Assert.Equal(Category.PossibleMistakenValue, horizontal.Validate(240, button).Category);
            Assert.Equal(Category.PossibleMistakenValue, horizontal.Validate(-80, button).Category);
        }
    }
}
