using System;
using System.Collections.Generic;

using LanguageUtilities;

namespace Configurator.Configuration
{
	/// <summary>
	/// Класс используется для описания представления
	/// </summary>
	[Serializable]
	public class View: ICloneable
	{
		/// <summary>
		/// Значение
		/// </summary>
		private string m_Value = string.Empty;

		/// <summary>
		/// Значение
		/// </summary>
		public string Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}

		/// <summary>
		/// Тип
		/// </summary>
		private ViewType m_Type;

		/// <summary>
		/// Тип
		/// </summary>
		public ViewType Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
			}
		}

		/// <summary>
		/// конструктор
		/// </summary>
		public View()
		{
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="type">тип</param>
		/// <param name="value">значение</param>
		public View(ViewType type, string value)
		{
			this.m_Type = type;
			this.m_Value = value;
		}

		public bool IsEmpty
		{
			get { return string.IsNullOrEmpty(Value); }
		}

		/// <summary>
		/// функция возвращает строковый тип объекта
		/// </summary>
		/// <returns>Строка</returns>
		public override string ToString()
		{
			// Dictionary views show their key in angle brackets, e.g. key "Doc" shows as "<Doc>";
			// text views show the value as is.
			if (m_Type == ViewType.Dictionary)
				return "<" + Value + ">";
			return Value;
		}

		public string ToString(Language language)
		{
			return ToString(language, false);
		}

		public string ToString(Language language, bool withKey)
		{
			if (m_Type == ViewType.Dictionary)
			{
				if (withKey)
					return "<" + Value + "> " + language[Value];
				// For a dictionary view the language maps the key to the text shown.
				return language[Value];
			}
			return Value;
		}

		/// <summary>
		/// фукция возвращает копию объекта
		/// </summary>
		/// <returns>Копия Object</returns>
		public object Clone()
		{
			View theClone = new View();
			// Throws if Value was set to null.
			theClone.m_Value = (string)(Value.Clone());
			theClone.m_Type = m_Type;
			return theClone;
		}

		/// <summary>
		/// функция проверяет является ли объект пустым 
		/// </summary>
		/// <param name="view"> объект текущего поля</param>
		/// <returns>значение bool</returns>
		public static bool IsNullOrEmpty(View view)
		{
			if (view == null)
				return true;

			return string.IsNullOrEmpty(view.Value);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			// Throws InvalidCastException for an object that is not a View.
			View l = (View)obj;
			return Type.Equals(l.Type) && Value.Equals(l.Value);
		}

		public override int GetHashCode()
		{
			// Hashes only the value, so views of different types with the same value share a hash;
			// this agrees with Equals, which also compares the value.
			return m_Value.GetHashCode();
		}
	}
}
