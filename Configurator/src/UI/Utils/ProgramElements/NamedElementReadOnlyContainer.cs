/*
 * Read-only view over a NamedElementContainer. It forwards lookups, counts and enumeration to the
 * wrapped container and offers no way to add or remove. The wrapped container is not copied, so
 * changes made through it show up here at once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Configurator.UI.Utils.ProgramElements
{
	[SuppressMessage("ReSharper", "CSharpWarnings::CS1591")]
	public class NamedElementReadOnlyContainer<TElement>: IEnumerable<TElement> where TElement: NamedElement
	{
		private readonly NamedElementContainer<TElement> _container;

		public NamedElementReadOnlyContainer(NamedElementContainer<TElement> container)
		{
			_container = container;
		}

		public bool Contains(string name)
		{
			return _container.Contains(name);
		}

		public TElement this[string name]
		{
			// Throws just as the wrapped indexer does when the name is unknown.
			get { return _container[name]; }
		}

		public bool Contains(TElement element)
		{
			return _container.Contains(element);
		}

		public int Count
		{
			get { return _container.Count; }
		}

		public IEnumerable<string> Names
		{
			get { return _container.Names; }
		}

		public IEnumerator<TElement> GetEnumerator()
		{
			return _container.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _container.GetEnumerator();
		}
	}
}
