/*
 * Base for every syntax node: each node stores a location relative to its parent and a list of
 * child nodes. A child without a parent holds an absolute location. The constructor makes itself
 * the parent of each child, and the Parent setter rebases each child's location against this
 * node's absolute one. GetAbsoluteLocation walks back up the parent chain to undo this.
 */
using System.Collections.Generic;
using System.Linq;

namespace L9Analysis
{
    public abstract class L9Constructon : IL9Construction
    {
        private CodeConstructionLocation _relativeLocation
        {
            set;
            get;
        }

        protected readonly List<IL9Construction> _nestedConstructions = new List<IL9Construction>();

        public L9Constructon(CodeConstructionLocation location, params IL9Construction[] nestedConstructions)
            : this(location, (IEnumerable<IL9Construction>)nestedConstructions)
        { }

        /// <summary>
        /// Создаёт объект конструкции языка и устанавливает его в родительские объект (для вложенных объектов)
        /// </summary>
        public L9Constructon(CodeConstructionLocation location, IEnumerable<IL9Construction> nestedConstructions)
        {
            // This node's own location must be set before the children are adopted, because each
            // child's Parent setter reads this node's absolute location.
            RelativeLocation = location;
            if (nestedConstructions != null)
            {
                _nestedConstructions.AddRange(nestedConstructions);
                // Assigning Parent converts the child's stored absolute location into one relative
                // to this node.
                foreach (IL9Construction construction in nestedConstructions)
                    construction.Parent = this;
            }
        }

        /// <summary>
        /// Устанавливает / возвращает относительную позицию. 
        /// </summary>
        public CodeConstructionLocation RelativeLocation
        {
            get
            {
                return _relativeLocation;
            }
            set
            {
                _relativeLocation = value;
            }
        }

        /// <summary>
        /// Возвращает абсолютное положение конструкции
        /// </summary>
        public CodeConstructionLocation GetAbsoluteLocation()
        {
            if (Parent == null)
                return RelativeLocation;
            else
                return LocationFactory.ToAbsolute(RelativeLocation, Parent.GetAbsoluteLocation());
        }

        /// <summary>
        /// Возвращает перечисление всех вложенных конструкций
        /// </summary>
        public virtual IEnumerable<IL9Construction> NestedConstructions
        {
            // Returns a copy, so callers cannot alter the child list.
            get { return _nestedConstructions.ToArray(); }
        }

        public IL9Construction Parent
        {
            set
            {
                // The absolute location is taken under the old parent first and then made relative
                // to the new one; setting null stores the absolute location itself.
                CodeConstructionLocation absoluteLocation = this.GetAbsoluteLocation();
                if (value != null)
                    absoluteLocation = LocationFactory.ToRelative(absoluteLocation, value.GetAbsoluteLocation());
                _parent = value;
                this._relativeLocation = absoluteLocation;
            }
            get
            {
                return _parent;
            }
        }
        private IL9Construction _parent;
    }
}
