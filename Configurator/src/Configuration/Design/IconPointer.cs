/*
 * Points at one icon inside a named image list of the current configuration document. A pointer is
 * either resolved (it holds the list and icon objects) or pending (it holds only a list id and an
 * index). A pending pointer listens for CurrentConfigurationChanged and resolves itself in
 * InitializeIcon once the current document has that list, then stops listening. A resolved pointer
 * listens to the icon's deletion events and the list's IconsChanged event, so it can follow
 * reordering or removal and raise Changed. Serialization stores only the id and index, and
 * deserialization resolves through the same lazy path. Dispose detaches every handler.
 */
namespace Configurator.Configuration.Design {

    #region Using Directives

    using System;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.Serialization;

    using Configurator.Utils.Icons;

    #endregion

    [Serializable]
    public class IconPointer : IDisposable, ICloneable, ISerializable {

        #region Fields

        /// <summary>
        /// Every field is excluded from default serialization, because GetObjectData and the
        /// protected constructor write and read the id and index by hand.
        /// </summary>
        [NonSerialized]
        private string _imageListId;

        [NonSerialized]
        private ConfigurationImageList _imageList;

        [NonSerialized]
        private ConfigurationIcon _icon;

        [NonSerialized]
        private bool _suppressNotifying;

        /// <summary>
        /// Holds the index while the pointer is pending; once resolved, the IconIndex getter reads
        /// the icon's live position instead.
        /// </summary>
        [NonSerialized]
        private int _iconIndex = -1;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an empty pointer; outside code gets instances through the Create overloads.
        /// </summary>
        private IconPointer() {
            _imageListId = null;
            IconIndex = -1;
        }

        /// <summary>
        /// An empty id or a negative index gives an empty pointer with no document subscription.
        /// </summary>
        private IconPointer(string imageListId, int iconIndex)
            : this() {
            // Если не инициализированы поля
            if (string.IsNullOrEmpty(imageListId) || iconIndex < 0) {
                ClearPointer();
                return;
            }

            _imageListId = imageListId;
            IconIndex = iconIndex;

            // Subscribes first and then tries to resolve straight away. If the current document
            // already holds the list, InitializeIcon removes the subscription again at once.
            ConfigurationDocument.CurrentConfigurationChanged += ConfigurationDocument_CurrentConfigurationChanged;
            ConfigurationDocument_CurrentConfigurationChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserialization constructor; an empty id with index -1, as GetObjectData writes for an
        /// empty pointer, leaves the instance empty.
        /// </summary>
        protected IconPointer(SerializationInfo info, StreamingContext context)
            : this() {
            _imageListId = info.GetString("ImageListId");
            IconIndex = info.GetInt32("IconIndex");

            // Subscribes only for a usable id and index; InitializeIcon below attempts resolution
            // right away either way.
            if (!string.IsNullOrEmpty(_imageListId) && IconIndex >= 0)
                ConfigurationDocument.CurrentConfigurationChanged += ConfigurationDocument_CurrentConfigurationChanged;

            // Инициализируем ImageList и Icon
            InitializeIcon();
        }

        #endregion

        #region Properties

        public ConfigurationImageList ImageList {
            get {
                return _imageList;
            }
        }

        /// <summary>
        /// Reads through _icon, so call this and TransparentColor only on a non-empty pointer.
        /// </summary>
        public Image Image16 {
            get {
                return _icon.Image16;
            }
        }

        public Color TransparentColor {
            get {
                return _icon.TransparentColor;
            }
        }

        /// <summary>
        /// When resolved, returns the icon's live position, so a reorder is reflected. For example,
        /// an icon moved from index 3 to index 1 reads as 1 even while _iconIndex still holds 3.
        /// </summary>
        public int IconIndex {
            get {
                if (_imageList != null && _icon != null)
                    return _imageList.Icons.IndexOf(_icon);
                else
                    return _iconIndex;
            }

            private set {
                _iconIndex = value;
            }
        }

        public ConfigurationIcon Icon {
            get {
                return _icon;
            }
        }
        #endregion

        public static IconPointer Create() {
            return new IconPointer();
        }

        public static IconPointer Create(ConfigurationImageList imageList, ConfigurationIcon icon) {
            IconPointer iconPointer = new IconPointer();
            iconPointer.SetIcon(imageList, icon);

            return iconPointer;
        }

        public static IconPointer Create(string imageListId, int iconIndex) {
            return new IconPointer(imageListId, iconIndex);
        }

        #region Methods
        /// <summary>
        /// A pending pointer, with an id and index but no resolved objects, also counts as empty.
        /// </summary>
        public bool IsEmpty() {
            return ImageList == null && Icon == null;
        }

        /// <summary>
        /// SetIcon(null, null) detaches the icon and list handlers and raises Changed.
        /// </summary>
        public void ClearPointer() {
            _imageListId = null;
            IconIndex = -1;

            SetIcon(null, null);
        }

        /// <summary>
        /// Either both arguments are null (clear the pointer) or both are set, and the icon must
        /// belong to the list.
        /// </summary>
        public void SetIcon(ConfigurationImageList imageList, ConfigurationIcon icon) {
            // Не может быть, что один NULL, а другой - нет
            if (imageList != null || icon != null) {
                if (imageList == null)
                    throw new ArgumentNullException("imageList");
                if (icon == null)
                    throw new ArgumentNullException("icon");
            }

            if (imageList != null && !imageList.Icons.Contains(icon))
                throw new ArgumentOutOfRangeException("icon", "Imagelist does not contain this icon");

            // Detaching reads the current ImageList and Icon, so it must run before the fields are
            // replaced; otherwise the old objects would keep calling into this pointer.
            UnsubscribeFromEvents();

            // This only writes _iconIndex; the getter will compute the live index from the new
            // fields.
            IconIndex = icon == null ? -1 : imageList.Icons.IndexOf(icon);

            _imageList = imageList;
            _icon = icon;

            SubscribeForEvents();
            OnChanged();
        }

        private void SubscribeForEvents() {
            if (Icon != null) {
                Icon.SuppressDeleting += Icon_SuppressDeleting;
                Icon.ForceDeleting += Icon_ForceDeleting;
            }

            if (ImageList != null) {
                ImageList.IconsChanged += ImageList_IconsChanged;
            }
        }

        private void UnsubscribeFromEvents() {
            if (Icon != null) {
                Icon.SuppressDeleting -= Icon_SuppressDeleting;
                Icon.ForceDeleting -= Icon_ForceDeleting;
            }

            if (ImageList != null) {
                ImageList.IconsChanged -= ImageList_IconsChanged;
            }
        }

        /// <summary>
        /// Resolves only when a document is current and the id and index are valid. Changed is
        /// suppressed during resolution, so resolving is not reported as a user edit.
        /// </summary>
        private void InitializeIcon() {
            if (ConfigurationDocument.Current != null && !string.IsNullOrEmpty(_imageListId) && IconIndex >= 0) {
                // Looks up the image list by id among the document's icon resources.
                ConfigurationImageList list = ConfigurationDocument.Current.Resources.Icons.FindChildElement(_imageListId) as ConfigurationImageList;

                _suppressNotifying = true;
                if (list != null) {
                    SetIcon(list, list.Icons[IconIndex]);
                }
                _suppressNotifying = false;

                // Unsubscribes even when no list with that id was found, so such a pointer stays
                // pending and empty from then on.
                ConfigurationDocument.CurrentConfigurationChanged -= ConfigurationDocument_CurrentConfigurationChanged;
            }
        }
        #endregion

        #region Eventhandlers
        /// <summary>
        /// NewIcons no longer holding a wrapper for our icon means the icon left the list, so the
        /// pointer becomes empty.
        /// </summary>
        private void ImageList_IconsChanged(object sender, IconsEditedEventArgs e) {
            ConfigurationIconWrapper wrapper = e.NewIcons.FirstOrDefault(i => i.BaseIcon == _icon);

            if (wrapper == null) {
                SetIcon(null, null);
                return;
            }

            // Compares the stored index with the live one to detect a reorder, then stores the new
            // index so the next comparison starts from it.
            bool indexChanged = _iconIndex != IconIndex;
            if (indexChanged)
                _iconIndex = IconIndex;

            if (wrapper.HasChanged | indexChanged)
                OnChanged();
        }



        private void ConfigurationDocument_CurrentConfigurationChanged(object sender, EventArgs e) {
            InitializeIcon();
        }

        private void Icon_ForceDeleting(object sender, EventArgs e) {
            ClearPointer();
        }

        /// <summary>
        /// Answers true to every SuppressDeleting query while this pointer is subscribed to the
        /// icon.
        /// </summary>
        private bool Icon_SuppressDeleting(object sender, EventArgs e) {
            return true;
        }
        #endregion

        #region Event handling
        public event EventHandler Changed;

        /// <summary>
        /// Stays silent while InitializeIcon runs, because _suppressNotifying is set then.
        /// </summary>
        protected virtual void OnChanged() {
            if (!_suppressNotifying && Changed != null)
                Changed(this, EventArgs.Empty);
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Detaches both the document subscription and the icon and list subscriptions.
        /// </summary>
        public void Dispose() {
            ConfigurationDocument.CurrentConfigurationChanged -= ConfigurationDocument_CurrentConfigurationChanged;
            UnsubscribeFromEvents();
        }

        #endregion

        #region IClonable

        /// <summary>
        /// Copies only the resolved objects, so cloning a pending pointer gives an empty pointer
        /// without the pending id and index.
        /// </summary>
        public object Clone() {
            return Create(ImageList, Icon);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// A pointer with no resolved list is stored as an empty id and -1, which the
        /// deserialization constructor reads back as empty.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            if (info == null) {
                throw new ArgumentNullException("info");
            }

            info.AddValue("ImageListId", ImageList != null ? ImageList.Id : string.Empty);
            info.AddValue("IconIndex", ImageList != null ? IconIndex : -1);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// A non-empty pointer prints as list id plus index, for example "icons[2]". An empty one
        /// prints the language entry under "SPV_Null".
        /// </summary>
        public override string ToString() {
            if (IsEmpty())
                return Program.Language["SPV_Null"];

            return String.Format("{0}[{1}]", ImageList.Id, IconIndex);
        }

        #endregion
    }
}
