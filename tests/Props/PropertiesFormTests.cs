/*
 * Drives PropertiesForm the way the configuration tree does. A node's properties are copied into a
 * PropertyBag shown in the form's grid, edits go to the bag, and the node keeps them only when OK
 * is accepted. The first test answers the modal window through ModalDialogs while
 * WindowManager.EditElementProperties blocks. The second shows the form modelessly to watch
 * refused values and a cancelled OK. The third asks the bag's class converter which properties are
 * browsable. Display names and messages come from Program.Language, so each test loads settings
 * and the language first.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Configurator;
using Configurator.Configuration;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Forms;
using Configurator.UI.Utils;
using Tests.UI;
using Xunit;

namespace Tests.Props
{
    /// <summary>
    /// A node's properties edited in PropertiesForm, as WindowManager.EditElementProperties opens
    /// it for the configuration tree.
    /// </summary>
    public class PropertiesFormTests
    {
        public PropertiesFormTests()
        {
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
        }

        /// <summary>
        /// Searches nested controls by name and takes the first match. Indexing the empty result
        /// throws if the form has no such grid.
        /// </summary>
        private static PropertyGridEx Grid(Form form)
        {
            return (PropertyGridEx)form.Controls.Find("propertyGridSource", true)[0];
        }

        /// <summary>
        /// Goes through TypeDescriptor so the bag's own property list is used. A null result means
        /// the property is not offered for the current values.
        /// </summary>
        private static PropertyDescriptor Property(PropertyBag bag, string name)
        {
            return TypeDescriptor.GetProperties(bag)[name];
        }

        [Fact]
        public void ANewConstantEditedInTheWindowGetsItsValuesOnOkWithPropertiesShownByItsType()
        {
            var constant = new Constant { Id = "Rate", Type = "Number" };
            bool accepted;
            using (var dialogs = new ModalDialogs(null))
            {
                // The answer is queued before the window opens and runs inside its message loop.
                // ThrowIfFailed, after the blocking call returns, surfaces any assertion that
                // failed in there.
                dialogs.Answer(form => dialogs.Run(form, () =>
                {
                    PropertyGridEx grid = Grid(form);
                    var bag = (PropertyBag)grid.SelectedObject;
                    // Length is for strings only, Precision for numbers only.
                    Assert.Null(Property(bag, "Length"));
                    Assert.NotNull(Property(bag, "Precision"));
                    Assert.Equal(Program.Language["Prop_Name"], Property(bag, "Id").DisplayName);

                    // Changing the type changes which properties exist, so each descriptor is
                    // looked up again after the change instead of being kept.
                    Property(bag, "Type").SetValue(bag, "String");
                    Assert.NotNull(Property(bag, "Length"));
                    Assert.Null(Property(bag, "Precision"));
                    Property(bag, "Id").SetValue(bag, "Price");
                    Property(bag, "Length").SetValue(bag, 40);
                    // Refresh rebuilds the grid rows from the bag, so the new Length row can be
                    // found by its displayed caption.
                    grid.Refresh();
                    grid.SelectCell(Program.Language["Prop_Length"]);
                    Assert.Equal("Length", grid.SelectedGridItem.PropertyDescriptor.Name);
                    // Nothing reaches the constant before OK.
                    Assert.Equal("Rate", constant.Id);
                    ModalDialogs.Click(form, "btnOk");
                }));
                // Blocks until the window closes. The result is true because OK was clicked.
                accepted = WindowManager.EditElementProperties(new MainGroup(MainGroupType.Constants), constant);
                dialogs.ThrowIfFailed();
            }

            Assert.True(accepted);
            Assert.Equal(new object[] { "Price", "String", 40 }, new object[] { constant.Id, constant.Type, constant.Length });
        }

        [Fact]
        public void RefusedValuesKeepTheOldOnesWithTheirMessagesAndARefusedOkTakesTheValuesBack()
        {
            var constant = new Constant { Id = "Rate", Type = "String" };
            using (var form = new PropertiesForm { Source = constant })
            {
                form.Show();
                var bag = (PropertyBag)Grid(form).SelectedObject;
                // A refused value throws from SetValue with a localized message. The bag keeps its
                // previous values, as the check below shows: Rate and the string length of 16.
                var error = Assert.Throws<ArgumentException>(() => Property(bag, "Id").SetValue(bag, "1Rate"));
                Assert.Equal(Program.Language["FMsg_InvalidIdentifier"], error.Message);
                error = Assert.Throws<ArgumentException>(() => Property(bag, "Id").SetValue(bag, ""));
                Assert.Equal(Program.Language["FMsg_PropertyRequiresValue"], error.Message);
                error = Assert.Throws<ArgumentException>(() => Property(bag, "Length").SetValue(bag, 300));
                Assert.Equal(string.Format(Program.Language["FMsg_NumberOutOfRange"], 1, 255), error.Message);
                Assert.Equal(new object[] { "Rate", 16 }, new[] { bag.GetPropertyValue("Id"), bag.GetPropertyValue("Length") });

                Property(bag, "Id").SetValue(bag, "Price");
                string idWhileOkPressing = null;
                // When OkPressing fires, the edited values are already on the constant, whose Id
                // reads Price. Cancelling takes them back, so the Id returns to Rate and the form
                // stays open.
                form.OkPressing += (s, e) =>
                {
                    idWhileOkPressing = constant.Id;
                    Assert.Equal("Price", e.Properties.GetPropertyValue("Id"));
                    e.Cancel = true;
                };
                ModalDialogs.Click(form, "btnOk");
                Assert.Equal("Price", idWhileOkPressing);
                Assert.Equal("Rate", constant.Id);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void AClassConverterHidesPropertiesByTheBagsValuesAndKeepsTheirOrder()
        {
            var editBox = new FormEditBox("Edit1");
            var bag = new PropertyBag();
            // The bag is filled from the edit box. After that, the converter decides visibility
            // from the bag's values, which is why setting Number on the bag alone changes the
            // list.
            bag.GetObjectProperties(editBox);
            TypeConverter converter = TypeDescriptor.GetConverter(bag);
            Func<string[]> shown = () => converter.GetProperties(null, bag, new Attribute[] { BrowsableAttribute.Yes })
                .Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();

            // Not bound to a form: no data source; text input: no sign.
            Assert.DoesNotContain("DataSource", shown());
            Assert.DoesNotContain("Sign", shown());
            Assert.Contains("MaxStringLen", shown());
            // With Number on, the string length is hidden and the sign appears. The last three
            // browsable properties keep the order Number, Sign, MaxFractLen.
            bag.Properties["Number"].Value = true;
            Assert.DoesNotContain("MaxStringLen", shown());
            Assert.Equal(new[] { "Number", "Sign", "MaxFractLen" }, shown().Skip(shown().Length - 3));
        }
    }
}
