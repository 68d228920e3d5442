/*
 * Stores named elements so that each can be found by its English name, its Russian name or any
 * alias, ignoring case, while counting and enumerating each element once. The name dictionary and
 * the element set stay in step. Every element in the set is reachable under at least one name, and
 * Add, Remove and Clear update both structures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Configurator.UI.Utils.ProgramElements
{
	[SuppressMessage("ReSharper", "CSharpWarnings::CS1591")]
	public class NamedElementContainer<TElement>: ICollection<TElement> where TElement: NamedElement
	{
		/// <summary>
		/// Keyed by every name and alias, ignoring case; several keys may point at the same
		/// element.
		/// </summary>
		private readonly Dictionary<string, TElement> _elementsDictionary;
		/// <summary>
		/// Holds each element once under TElement's equality and drives Count, Contains(TElement)
		/// and enumeration.
		/// </summary>
		private readonly HashSet<TElement> _elementSet;

		public NamedElementContainer()
		{
			_elementsDictionary = new Dictionary<string, TElement>(new IgnoreCaseStringComparer());
			_elementSet = new HashSet<TElement>();
		}
		/// <summary>
		/// Copies both structures, but the elements themselves are shared with the other container.
		/// </summary>
		public NamedElementContainer(NamedElementContainer<TElement> other)
		{
			_elementsDictionary = new Dictionary<string, TElement>(other._elementsDictionary, new IgnoreCaseStringComparer());
			_elementSet = new HashSet<TElement>(other._elementSet);
		}
		public NamedElementContainer(IEnumerable<TElement> elements)
		{
			_elementsDictionary = new Dictionary<string, TElement>(new IgnoreCaseStringComparer());
			_elementSet = new HashSet<TElement>();
			AddRange(elements);
		}

		public void Add(TElement element, params string[] aliases)
		{
			// Elements whose names this Add takes over are collected here, so they can be dropped
			// from the set once no name points at them.
			var removedElements = new HashSet<TElement>();
			foreach(string name in new[]{element.EnglishName, element.RussianName}.Concat(aliases))
			{
				TElement removedElement;
				if(_elementsDictionary.TryGetValue(name, out removedElement))
					removedElements.Add(removedElement);
				// Indexer assignment replaces any earlier holder of the name instead of throwing
				// as Dictionary.Add would; names cannot be null because they become dictionary
				// keys.
				_elementsDictionary[name] = element;
			}
			_elementSet.Add(element);
			// Example: A holds Foo and Фу. Adding B under foo and Бар leaves A reachable through
			// Фу, so Count is 2. Had B also taken Фу, A would be dropped and Count would stay at
			// 1. Re-adding the same instance finds itself displaced but still named, so it stays.
			foreach(TElement removedElement in removedElements)
				if(!_elementsDictionary.ContainsValue(removedElement))
					_elementSet.Remove(removedElement);
		}

		public void AddRange(IEnumerable<TElement> elements)
		{
			foreach(TElement element in elements)
			{
				Add(element);
			}
		}

		/// <summary>
		/// Looks up a name, ignoring case; Contains(TElement) below checks the element set instead.
		/// </summary>
		public bool Contains(string elementName)
		{
			return _elementsDictionary.ContainsKey(elementName);
		}

		public TElement this[string name]
		{
			get
			{
				// An unknown name throws KeyNotFoundException, so check with Contains(string)
				// first.
				return _elementsDictionary[name];
			}
		}

		public NamedElementReadOnlyContainer<TElement> AsReadOnly()
		{
			return new NamedElementReadOnlyContainer<TElement>(this);
		}

		public IEnumerable<string> Names
		{
			get
			{
				// A live view of all keys, English, Russian and alias names alike, which changes
				// along with the container.
				return _elementsDictionary.Keys;
			}
		}

		void ICollection<TElement>.Add(TElement item)
		{
			Add(item);
		}

		public void Clear()
		{
			_elementsDictionary.Clear();
			_elementSet.Clear();
		}

		public bool Contains(TElement item)
		{
			return _elementSet.Contains(item);
		}

		public void CopyTo(TElement[] array, int arrayIndex)
		{
			_elementSet.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return _elementSet.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Removes the element from the set, then every name pointing to it. The names are first
		/// copied to a list because the dictionary cannot change while it is being enumerated.
		/// </summary>
		bool ICollection<TElement>.Remove(TElement item)
		{
			if(!_elementSet.Remove(item))
				return false;

			foreach(string name in _elementsDictionary.Where(pair => pair.Value == item).Select(pair => pair.Key).ToList())
				_elementsDictionary.Remove(name);
			return true;
		}

		public IEnumerator<TElement> GetEnumerator()
		{
			// Enumeration follows the HashSet, whose order is not guaranteed to match insertion
			// order.
			return _elementSet.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _elementSet.GetEnumerator();
		}
	}
}
