using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace L9Analysis
{
	/// <summary>
	/// Base class for L9 construction.
	/// </summary>
	public class L9Constructon: IL9Construction
	{
		/// <summary>
		/// A set, so the same construction nested twice counts once, and the order of
		/// NestedConstructions is not guaranteed.
		/// </summary>
		readonly HashSet<IL9Construction> _nestedConstructions = new HashSet<IL9Construction>();
		IL9Construction _parent = null;
		
		[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", MessageId="_relativeLocation", Justification="CodeConstructionLocation is a struct.")]
		CodeConstructionLocation _relativeLocation;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public L9Constructon(CodeConstructionLocation location, IEnumerable<IL9Construction> constructions)
		{
			this._relativeLocation = location;
			
			this._nestedConstructions = new HashSet<IL9Construction>(constructions);
			
			//	mark constructions to be nested constructions of the outer instance
			//	surprisingly we need no disposal for HashSet
			foreach (var construction in NestedConstructions)
			{
				// Parent can be set only once, so this throws InvalidOperationException if a
				// construction is already nested under another one.
				construction.Parent = this;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method ArgumentNullException throws if token is null")]
		public L9Constructon(CodeConstructionLocation location, params IL9Construction[] constructions) :
			this(location, constructions.ToList())
		{
			if (constructions == null) {
				throw new ArgumentNullException("constructions");
			}
		}

		/// <summary>
		/// Parent construction.
		/// </summary>
		public IL9Construction Parent {
			get {
				return this._parent;
			}
			set {
				// A second assignment throws even when it passes the same parent. Null may be
				// assigned while no parent is set.
				if (this._parent != null) {
					throw new InvalidOperationException();
				}
				
				this._parent = value;
			}
		}

		/// <summary>
		/// Construction location of the construction.
		/// </summary>
		public CodeConstructionLocation RelativeLocation {
			get { return this._relativeLocation; }
			// Nested constructions compute their absolute location from this one, so changing it
			// shifts all of them.
			set { this._relativeLocation = value; }
		}

		/// <summary>
		/// Get absolute location of the construction.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Code construction can not have a parent that has no absolute location.")]
		public CodeConstructionLocation GetAbsoluteLocation()
		{
			if (Parent != null) {
				var parentLocation = Parent.GetAbsoluteLocation();
				return this.RelativeLocation.ToAbsolute(parentLocation);
			}
			return this.RelativeLocation;
		}

		/// <summary>
		/// Nested constructions.
		/// </summary>
		public IEnumerable<IL9Construction> NestedConstructions {
			get {
				// Items are yielded lazily from the set, in no fixed order.
				foreach (var construction in this._nestedConstructions) {
					yield return construction;
				}
			}
		}
	}
}
