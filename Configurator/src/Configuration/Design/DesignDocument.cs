/*
 * Holds the top-level element collection and the size of a designed form. Every change to them is
 * turned into events and, while an undo action is open, into inverse commands on an UndoManager.
 * Property setters call NotifyPropertyChanging before assigning and NotifyPropertyChanged after,
 * and collection changes are forwarded through NotifyElementsChanged. Callers bracket edits with
 * BeginUndoAction and then EndUndoAction or CancelUndoAction, while Undo and Redo run the manager
 * between begin and end events. Find searches the element tree depth-first.
 */
using System;
using System.Collections.Generic;
using Configurator.Configuration.Components.DesignEditor.UndoUtils;
using Configurator.Configuration.Design;
using Configurator.Utils;

namespace Configurator.Configuration.Design
{
	/// <summary>
	/// Represents a design document.
	/// </summary>
	public class DesignDocument : IElementContainer
	{
		public event EventHandler<PropertyChangedEventArgs> PropertyChanged;
		public event EventHandler<PropertyChangingEventArgs> PropertyChanging;
		public event EventHandler BeginUndo;
		public event EventHandler BeginRedo;
		public event EventHandler EndUndo;
		public event EventHandler EndRedo;

	    /// <summary>
	    /// This flag is true between BeginUndoAction and EndUndoAction, CancelUndoAction or
	    /// Rollback. While it is set, each add, remove or property notification adds an inverse
	    /// command to m_undoManager.
	    /// </summary>
	    private bool m_undoAction;
		private readonly DesignElementCollection m_elements;
		private readonly UndoManager m_undoManager = new UndoManager();
		/// <summary>
		/// A new document starts at 300 by 300.
		/// </summary>
		private int m_width = 300;
		private int m_height = 300;

		/// <summary>
		/// Creates an empty design document.
		/// </summary>
		public DesignDocument()
		{
			m_elements = new DesignElementCollection(this);
			// Collection changes are raised again as ElementsChanged with this document as target
			// and are recorded during an undo action.
			m_elements.CollectionChanged += m_Elements_CollectionChanged;
			// Changes in the manager's availability surface as PropertyChanged for CanUndo and
			// CanRedo.
			m_undoManager.CanRedoChanged += m_UndoManager_CanRedoChanged;
			m_undoManager.CanUndoChanged += m_UndoManager_CanUndoChanged;
		}

		void m_UndoManager_CanUndoChanged(object sender, EventArgs e)
		{
			NotifyPropertyChanged("CanUndo");
		}

		void m_UndoManager_CanRedoChanged(object sender, EventArgs e)
		{
			NotifyPropertyChanged("CanRedo");
		}

		void m_Elements_CollectionChanged(object sender, ItemsChangedEventArgs e)
		{
			NotifyElementsChanged(e.ChangeType, e.Element, e.Index);
		}

		/// <summary>
		/// Gets or sets document width.
		/// </summary>
		public int Width
		{
			get { return m_width; }
			set
			{
				// This must run before the assignment, because the undo command stores the value
				// read by reflection at this point, which is the old width. For example, setting
				// 500 over 300 inside an undo action records a command holding 300.
				NotifyPropertyChanging("Width", value);
				m_width = value;
				NotifyPropertyChanged("Width");
			}
		}

		/// <summary>
		/// Gets or sets document height.
		/// </summary>
		public int Height
		{
			get { return m_height; }
			set
			{
				NotifyPropertyChanging("Height", value);
				m_height = value;
				NotifyPropertyChanged("Height");
			}
		}

		#region IElementContainer Members

		public event ContainerElementsChangedEventHandler ElementsChanged;

		public event ItemChangingHandler ElementChanging;

		public event ItemChangedHandler ElementChanged;

		public DesignElementCollection Elements
		{
			get { return m_elements; }
		}

		#endregion

		#region Undo/Redo members

		/// <summary>
		/// Listeners get BeginUndo before the manager runs and EndUndo after it, and the undone
		/// commands are returned to the caller.
		/// </summary>
		public List<ICommand> Undo()
		{
		    OnBeginUndo();
			var undoneActions = m_undoManager.Undo();
            OnEndUndo();

            return undoneActions;
		}

		public List<ICommand> Redo()
		{
            OnBeginRedo();
			var redoneActions = m_undoManager.Redo();
            OnEndRedo();

            return redoneActions;
		}

		/// <summary>
		/// This clears the flag and calls the manager's Rollback, just as CancelUndoAction does.
		/// </summary>
		public void Rollback()
		{
			m_undoAction = false;
			m_undoManager.Rollback();
		}

		public bool CanUndo
		{
			get { return m_undoManager.CanUndo; }
		}

		public bool CanRedo
		{
			get { return m_undoManager.CanRedo; }
		}

		public void BeginUndoAction()
		{
			m_undoAction = true;
		}

		public void EndUndoAction()
		{
			m_undoAction = false;
			m_undoManager.Commit();
		}

		public void CancelUndoAction()
		{
			m_undoAction = false;
			m_undoManager.Rollback();
		}
		#endregion

		/// <summary>
		/// Tries find an element witch specified ID.
		/// </summary>
		/// <param name="id">The specified ID.</param>
		/// <param name="t"> </param>
		/// <returns> Probably found element. </returns>
		public DesignElement Find(string id, string t = null)
		{
			return FindInContainer(id, this, t);
		}

		private static DesignElement FindInContainer(string id, IElementContainer container, string t = null)
		{
			foreach (var element in container.Elements)
			{
				// Ids match ignoring case, and columns never match by Id. When t is given, an
				// element whose TypeName equals t is skipped. A container is checked before its
				// children, so the first hit in collection order wins; the result is null when
				// nothing matches.
				if (String.Equals(element.Id, id, StringComparison.OrdinalIgnoreCase) && !(element is DesignBaseColumn) && (t == null || element.TypeName != t))
				{
					return element;
				}

				if (element is IElementContainer)
				{
					var item = FindInContainer(id, (IElementContainer)element, t);
					if (item != null)
					{
						return item;
					}
				}
			}

			return null;
		}

		protected void NotifyPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected internal void NotifyPropertyChanged(DesignElement designElement, string propertyName)
		{
			if (ElementChanged != null)
			{
				ElementChanged(this, new ItemChangedEventArgs(designElement, propertyName));
			}
		}

		protected void NotifyPropertyChanging(string propertyName, object newValue)
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, new PropertyChangingEventArgs(propertyName, newValue));
			}

			if (m_undoAction)
			{
				// The command captures the current, pre-change value by reflection so that undo
				// can put it back.
				m_undoManager.AddUndoAction(new ChangePropertyCommand(this, propertyName, ReflectionUtilities.GetProperty(this, propertyName)));
			}
		}

		protected internal void NotifyPropertyChanging(DesignElement designElement, string propertyName, object newValue)
		{
			if (ElementChanging != null)
			{
				ElementChanging(this, new ItemChangingEventArgs(designElement, propertyName, newValue));
			}

			// Changes to "Id" raise ElementChanging but are never recorded for undo.
			if (m_undoAction && propertyName != "Id")
			{
				m_undoManager.AddUndoAction(new ChangeElementPropertyCommand(designElement, propertyName, ReflectionUtilities.GetProperty(designElement, propertyName)));
			}
		}

		protected void NotifyElementsChanged(ChangeType changeType, DesignElement item, int index)
		{
			NotifyElementsChanged(this, changeType, item, index);
		}

		protected internal void NotifyElementsChanged(IElementContainer target,
			ChangeType changeType, DesignElement item, int index)
		{
			if (ElementsChanged != null)
			{
				// The sender is always the document, while target names the container whose
				// collection changed, which may be a nested element.
				ElementsChanged(this, new ContainerElementsChangedEventArgs(target, changeType, item, index));
			}

			if (m_undoAction)
			{
				// Each change is recorded as its inverse: an add becomes a removal of the item,
				// and a removal becomes an add back at its old index. Other change types are not
				// recorded.
				if (changeType == ChangeType.Add)
				{
					m_undoManager.AddUndoAction(new RemoveElementCommand(target, item));
				}
				else if (changeType == ChangeType.Remove)
				{
					m_undoManager.AddUndoAction(new AddElementCommand(target, item, index));
				}
			}
		}

        protected void OnBeginUndo()
        {
            if (BeginUndo != null)
            {
                BeginUndo(this, EventArgs.Empty);
            }
        }

        protected void OnBeginRedo()
        {
            if (BeginRedo != null)
            {
                BeginRedo(this, EventArgs.Empty);
            }
        }


        protected void OnEndUndo()
        {
            if (EndUndo != null)
            {
                EndUndo(this, EventArgs.Empty);
            }
        }

        protected void OnEndRedo()
        {
            if (EndRedo != null)
            {
                EndRedo(this, EventArgs.Empty);
            }
        }
	}
}
