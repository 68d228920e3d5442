namespace Configurator.Configuration.Design {
    #region Structure

    /* OkPresssingEventArg
     * Обеспечивает отправку данных для
     * Хранения в изменяемых объектах
     * 
     * Properties:
     *      PropertyEnumerator Properties - Из диалогового окна в объект.
     *      PropertyEnumerator PropertiesAlter - Из объекта в диалоговое окно.
     *      bool Cancel - Отладка при ошибках, остается в диалоге.
     * */

    #endregion

    #region Using Directives

    using System;

    using Configurator.UI.Utils;

    #endregion

    /// <summary>
    /// Carries data between a dialog and the object it edits when OK is pressed: Properties go from
    /// the dialog to the object, PropertiesAlter from the object to the dialog. Cancel set to true
    /// keeps the dialog open.
    /// </summary>
    public class OkPressingEventArgs : EventArgs {
        #region Fields
        private IPropertiesEnumerator _properties;
        private IPropertiesEnumerator _propertiesAlter;
        #endregion

        #region Properties
        public IPropertiesEnumerator Properties {
            get {
                return _properties;
            }
        }

        public IPropertiesEnumerator PropertiesAlter {
            get {
                return _propertiesAlter;
            }
        }

        public bool Cancel { get; set; }
        #endregion

        #region Constructor
        public OkPressingEventArgs(IPropertiesEnumerator properties, IPropertiesEnumerator propertiesAlter = null, bool cancel = false) {
            _properties = properties;
            _propertiesAlter = propertiesAlter;
            Cancel = cancel;
        }

        #endregion
    }
}
