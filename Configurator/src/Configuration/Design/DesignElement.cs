using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.Validators;
using Configurator.UI.Utils;
using Common;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Базовый класс для графических элементов диалоговой панели
    /// </summary>
    [Serializable]
    public abstract class DesignElement : ICloneable, ITypedElement
    {
        #region Private fields

        /// <summary>
        /// Свойства данного графического элемента, видимые в визуальном конструкторе
        /// </summary>
        [NonSerialized] private ICommonPropertyProvider m_commonProperty;

        /// <summary>
        /// Идентификатор графического элемента
        /// </summary>
        private string m_Id; //Идентификатор графического элемента
        /// <summary>
        /// Not serialized, so a deserialized or shallow-copied element has no container until a
        /// collection sets it again through Add, Insert or the indexer.
        /// </summary>
        [NonSerialized] private IElementContainer m_Parent;

        /// <summary>
        /// Координата x графического элемента
        /// </summary>
        protected int m_X;

        /// <summary>
        /// Координата y графического элемента
        /// </summary>
        protected int m_Y;

        /// <summary>
        /// Ширина графического элемента
        /// </summary>
        protected int m_Width = -1;

        /// <summary>
        /// Высота графического элемента
        /// </summary>
        protected int m_Height = 20;

        #endregion Private fields

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="Id"></param>
        public DesignElement(string Id)
        {
            // The Id is stored without a PropertyChanging notification, because the element has no
            // parent or document yet.
            m_Id = Id;
        }

        /// <summary>
        /// Forwards grid edits to the element. For "Id" the value goes through the Id setter so
        /// that a PropertyChanging notification is sent. Every property name, Id included, is then
        /// sent on as PropertyChanged.
        /// </summary>
        private void CommonProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Id")
            {
                // нельзя использовать переменную m_Id из за ограничения:
                // Id не может содержать пробелы
                Id = CommonProperty["Id"].ToString();
            }
            NotifyPropertyChanged(e.PropertyName);
        }

        #region Public properties

        /// <summary>
        /// Each assignment of a non-null provider adds one more subscription. Assigning the same
        /// provider twice makes every change notify twice. The previous provider is never
        /// unsubscribed.
        /// </summary>
        public ICommonPropertyProvider CommonProperty
        {
            get { return m_commonProperty; }
            set
            {
                m_commonProperty = value;
                if (m_commonProperty != null)
                {
                    m_commonProperty.PropertyChanged +=
                        CommonProperty_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Событие, возникающее после изменения свойств графического элемента
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Событие, возникающее перед изменением свойств графического элемента
        /// </summary>
        public event EventHandler<PropertyChangingEventArgs> PropertyChanging;


        /// <summary>
        /// Идентификатор элемента
        /// </summary>
        public virtual string Id
        {
            // This setter sends PropertyChanging but not PropertyChanged. For grid edits,
            // CommonProperty_PropertyChanged sends PropertyChanged instead.
            get { return m_Id; }
            set
            {
                NotifyPropertyChanging("Id", value);
                m_Id = value;
            }
        }

        /// <summary>
        /// Ссылка на родительский документ
        /// </summary>
        public DesignDocument Document
        {
            // Walks up the parents until it reaches a DesignDocument. Every container in between
            // must be a DesignElement, or the cast throws. The result is null when the element is
            // not attached to a document.
            get
            {
                IElementContainer parent = Parent;
                while (parent != null)
                {
                    if (parent is DesignDocument)
                    {
                        return (DesignDocument) parent;
                    }
                    parent = ((DesignElement) parent).Parent;
                }
                return null;
            }
        }

        /// <summary>
        /// родительский элемент
        /// </summary>
        public virtual IElementContainer Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }


        /// <summary>
        /// ширина графического элемента
        /// </summary>
        [Property(DisplayName = "Prop_Width", Category = "Prop_Properties",
            TypeConverter = typeof (NumberTypeConverter),
            InputFilter = "^\\d*$", InputFilterMessage = "FMsg_InvalidNumber",
            Description = "Prop_WidthDescription",
            HelpTopicPath = "Width")]
        public int Width
        {
            get { return m_Width; }
            set
            {
                NotifyPropertyChanging("Width", value);
                m_Width = value;
                NotifyPropertyChanged("Width");
            }
        }

        /// <summary>
        /// высота графического элемента
        /// </summary>
        [Property(DisplayName = "Prop_Height", Category = "Prop_Properties",
            TypeConverter = typeof (NumberTypeConverter),
            InputFilter = "^\\d*$", InputFilterMessage = "FMsg_InvalidNumber",
            Description = "Prop_HeightDescription",
            HelpTopicPath = "Height")]
        public virtual int Height
        {
            get { return m_Height; }
            set
            {
                NotifyPropertyChanging("Height", value);
                m_Height = value;
                NotifyPropertyChanged("Height");
            }
        }

        /// <summary>
        /// координата x графического элемента
        /// </summary>
        [Property(Category = "Prop_Properties",
            TypeConverter = typeof (NumberTypeConverter),
            InputFilter = "^-?\\d+$", InputFilterMessage = "FMsg_InvalidNumber",
            Description = "Prop_XDescription",
            ValueValidator = typeof (DesignElementLocationValidator),
            ValueValidatorParams = new object[]
                                   { DesignElementLocationValidator.LocationValueType.Horizontal },
            HelpTopicPath = "X")]
        public int X
        {
            get { return m_X; }
            set
            {
                NotifyPropertyChanging("X", value);
                m_X = value;
                NotifyPropertyChanged("X");
            }
        }

        /// <summary>
        /// координата y графического элемента
        /// </summary>        
        [Property(Category = "Prop_Properties",
            TypeConverter = typeof (NumberTypeConverter),
            InputFilter = "^-?\\d+$", InputFilterMessage = "FMsg_InvalidNumber",
            Description = "Prop_YDescription",
            ValueValidator = typeof (DesignElementLocationValidator),
            ValueValidatorParams = new object[]
                                   { DesignElementLocationValidator.LocationValueType.Vertical },
            HelpTopicPath = "Y")]
        public int Y
        {
            get { return m_Y; }
            set
            {
                // The value is copied before NotifyPropertyChanging, so handlers of that event see
                // the old m_Y and the new value only as the argument.
                int tmp = value;
                NotifyPropertyChanging("Y", value);
                m_Y = tmp;
                NotifyPropertyChanged("Y");
            }
        }

        /// <summary>
        /// Позиция элемента с учетом прокрутки
        /// </summary>
        public int RealPosition
        {
            // Y with the scroll offset of a DesignScrollBox parent taken off. For example, Y 300
            // inside a box scrolled to 120 gives 180. Under any other parent it is just Y.
            // WriteXml stores this value as "T".
            get
            {
                int tmp = m_Y;
                if (Parent is DesignScrollBox)
                {
                    tmp = tmp - ((DesignScrollBox) Parent).ScrollLocation;
                }
                return tmp;
            }
        }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Инициализация координаты Y без уведомлений и перерисовок
        /// </summary>
        /// <param name="y"></param>
        public void InitYSilent(int y)
        {
            // Skips both notifications, so neither the document nor any subscriber learns of the
            // move.
            m_Y = y;
        }

        /// <summary>
        /// Удляет элемент из контейнера
        /// </summary>
        public virtual void Remove()
        {
            // Removes through the parent's collection, which also clears Parent and raises the
            // Remove notification. The call does nothing when the element has no parent.
            if (m_Parent != null)
            {
                m_Parent.Elements.Remove(this);
            }
        }

        /// <summary>
        /// Проверка принадлежности точки графическому элементу
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool ContainsPoint(int x, int y)
        {
            // Both edges are inclusive. An element at X 10 with width 50 contains x values 10
            // through 60. While the width is still -1 (not yet measured), the right edge is X - 1,
            // so no x can match.
            return x >= m_X && y >= Y && x <= m_X + m_Width && y <= Y + Height;
        }

        /// <summary>
        /// Рассылает оповещения о смене свойств графического объекта
        /// </summary>
        /// <param name="propertyName"></param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Local subscribers are notified first, then the owning document. When the element is
            // detached, only local subscribers get the notification.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            if (Document != null)
            {
                Document.NotifyPropertyChanged(this, propertyName);
            }
        }

        /// <summary>
        /// Рассылает оповещения о предстоящей смене свойств графического объекта
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="NewValue"></param>
        protected void NotifyPropertyChanging(string propertyName, object NewValue)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName, NewValue));
            }
            if (Document != null)
            {
                Document.NotifyPropertyChanging(this, propertyName, NewValue);
            }
        }

        /// <summary>
        /// Возвращает визуальное представление, представляющее на визуальном конструкторе
        /// графический элемент
        /// </summary>
        /// <returns></returns>
        public virtual Control GetControl()
        {
            return new Control() {Name = Id, Tag = this};
        }

        /// <summary>
        /// Сериализует графический элемент в поток xml
        /// </summary>
        /// <param name="xmlWriter"></param>
        /// <param name="configurationForm">Описатель диалоговой панели текущей конфигурации</param>
        public virtual void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
        }

        /// <summary>
        /// Сериализует обработчики событий для графического элемента в поток xml
        /// </summary>
        /// <param name="xmlWriter"></param>
        /// <param name="configurationForm">Описатель диалоговой панели текущей конфигурации</param>
        protected void WriteEventHandlers(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            // Matches by Id. If the form has no element with this Id, cfgElm is null and the next
            // line throws.
            var cfgElm = configurationForm.Elements.FirstOrDefault(e => e.Id == Id);

            if (cfgElm.ScriptEventHandlers != null)
            {
                foreach (var handler in cfgElm.ScriptEventHandlers)
                {
                    if (!string.IsNullOrEmpty(handler.EventHandler))
                    {
                        // Each handler becomes one attribute on the element already open, so this
                        // must be called before WriteEndElement. Handlers with an empty name are
                        // skipped.
                        xmlWriter.WriteAttributeString(handler.EventType.XMLAttribute, handler.EventHandler);
                    }
                }
            }
        }

        #endregion Public methods

        #region ICloneable Members

        /// <summary>
        /// Builds a fresh element of the same type from its geometry, unlike Clone, which makes a
        /// member-wise copy.
        /// </summary>
        public abstract DesignElement CopyTo();

        public object Clone()
        {
            // DesignBaseColumn supplies its own Clone. Every other type gets a shallow copy, so
            // the copy shares references such as CommonProperty.
            if (this is DesignBaseColumn)
            {
                return (this as DesignBaseColumn).Clone();
            }
            return CloneableMethods.CreateShallowCopy(this);
        }

        #endregion

        /// <summary>
        /// Two elements are equal when Id, Height, Width, X and Y all match. A non-DesignElement
        /// argument makes el null and throws on el.Id.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var el = obj as DesignElement;
            if (Id.Equals(el.Id))
            {
                if (Height.Equals(el.Height))
                {
                    if (Width.Equals(el.Width))
                    {
                        if (X.Equals(el.X))
                        {
                            if (Y.Equals(el.Y))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The hash is the reference hash, so two elements that Equals calls equal can still hash
        /// differently.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public virtual string TypeName
        {
            get
            {
                if (CommonProperty != null)
                {
                    // TypeName comes from the property provider. It is an empty string when there
                    // is no provider.
                    return (string) CommonProperty["TypeName"];
                }
                return "";
            }
        }

        protected static Font DefaultFont
        {
            get
            {
                if (_defaultFont == null)
                {
                    // One Tahoma 9 font is created lazily and shared by every control the designer
                    // builds.
                    _defaultFont = new Font("Tahoma", 9f);
                }
                return _defaultFont;
            }
        }

        #region Text cache


        /// <summary>
        /// The static constructor keeps the dictionary subscription on the current configuration.
        /// It unhooks before a configuration switch and hooks the new one after, so only one
        /// dictionary ever calls back.
        /// </summary>
        static DesignElement()
        {
            _textContainersLocker = new object();
            _updatingObjects = new List<WeakReference>();
            _elements = new List<DesignElement>();
            _textProperties = new List<PropertyInfo>();
            ConfigurationDocument.CurrentConfigurationChanged += ConfigurationDocument_CurrentConfigurationChanged;
            ConfigurationDocument.BeforeCurrentConfigurationChanged +=
                ConfigurationDocument_BeforeCurrentConfigurationChanged;
            if (ConfigurationDocument.Current != null)
            {
                ConfigurationDocument.Current.MainDictionaryRU.OnContentChanged += MainDictionary_OnContentChanged;
            }
        }

        private static void ConfigurationDocument_BeforeCurrentConfigurationChanged(object sender, EventArgs e)
        {
            if (ConfigurationDocument.Current != null)
            {
                ConfigurationDocument.Current.MainDictionaryRU.OnContentChanged -= MainDictionary_OnContentChanged;
            }
        }

        private static void ConfigurationDocument_CurrentConfigurationChanged(object sender, EventArgs e)
        {
            if (ConfigurationDocument.Current != null)
            {
                ConfigurationDocument.Current.MainDictionaryRU.OnContentChanged += MainDictionary_OnContentChanged;
            }
        }

        /// <summary>
        /// Tab pages keep their View as a field, while other elements read it from the property
        /// provider. An empty view shows the Id in brackets, for example "[Label1]".
        /// </summary>
        private static void UpdateText(object textContainer, DesignElement element, PropertyInfo textProperty)
        {
            View view;
            if (element is DesignTabPage)
            {
                view = ((DesignTabPage) element).View;
            }
            else
            {
                view = (View) element.CommonProperty["View"];
            }
            if (!View.IsNullOrEmpty(view))
            {
                textProperty.SetValue(textContainer,
                    view.ToString(ConfigurationDocument.Current.MainDictionaryRU),
                    null);
            }
            else
            {
                textProperty.SetValue(textContainer, "[" + element.Id + "]", null);
            }
        }

        /// <summary>
        /// The element argument is ignored. The element is taken from control.Tag, so Tag must
        /// already be set.
        /// </summary>
        protected static void BindTextToView(Control control, DesignElement element)
        {
            BindTextToView(control, (DesignElement) control.Tag, "Text");
        }

        protected static void BindTextToView(object textContainer, DesignElement element,
                                             string textProperty)
        {
            // The property must exist with type string, or prop is null and SetValue throws.
            PropertyInfo prop = textContainer.GetType().GetProperty(textProperty, typeof (string));
            UpdateText(textContainer, element, prop);
            lock (_textContainersLocker)
            {
                // The three lists are parallel. An entry at index i in each one describes a single
                // binding, so they must only ever be added to and removed from together. The
                // container is held weakly, but the element and the PropertyInfo are held strongly
                // until the container dies.
                _updatingObjects.Add(new WeakReference(textContainer));
                _elements.Add(element);
                _textProperties.Add(prop);
            }
        }

        /// <summary>
        /// Dead entries are removed from all three lists at once. Snapshots are taken under the
        /// lock, so the text updates run outside it and do not block other bindings. A target can
        /// still die after the snapshot, which is why null is checked.
        /// </summary>
        private static void MainDictionary_OnContentChanged(object sender, EventArgs e)
        {
            List<object> textContainers;
            List<DesignElement> elements;
            List<PropertyInfo> textProperties;
            int i = 0;
            lock (_textContainersLocker)
            {
                //очищаем ссылки на мертвые объекты
                while (i < _updatingObjects.Count)
                {
                    if (!_updatingObjects[i].IsAlive)
                    {
                        _updatingObjects.RemoveAt(i);
                        _elements.RemoveAt(i);
                        _textProperties.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                textContainers = new List<object>(_updatingObjects.Select(r => r.Target));
                elements = new List<DesignElement>(_elements);
                textProperties = new List<PropertyInfo>(_textProperties);
            }
            for (i = 0; i < textContainers.Count; i++)
            {
                if (textContainers[i] != null)
                {
                    UpdateText(textContainers[i], elements[i], textProperties[i]);
                }
            }
        }

        private static Font _defaultFont;
        // Этот список содержит только слабые указатели
        // на объекты, у которых есть свойство Text
        // с котрым нужно обновлять переводы
        private static readonly List<WeakReference> _updatingObjects;
        // Элементы, к которым относятся текст в одноименном списке
        private static readonly List<DesignElement> _elements;
        // Связь объека с рефлексией на его свойство Text
        // Чтобы не тратить ресурсы
        private static readonly List<PropertyInfo> _textProperties;

        // Сложно обеспечить double lock для Reader-Writer,
        // так как обновление происходит через события.
        // События нельзя обернуть в double lock ни внутри метода события,
        // потому что тогда в объекты будут записаны значения свойств
        // для предыдущего языка.
        // И снаружи, так как если кто-то где-то будет поно создавать
        // объекты этого класса из не UI-потока, то это будет вызывать
        // дедлоки при взаимодейтсвии с GUI.
        // Поэтому буду лочится в этом классе и не спускать код ниже
        private static readonly object _textContainersLocker;

        #endregion
    }
}
