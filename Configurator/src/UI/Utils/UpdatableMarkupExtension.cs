using System;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

namespace Configurator.UI.Utils
{
	/// <summary>
	/// A markup extension that remembers the object and property it was applied to, so a
	/// subclass can later push a new value there with UpdateValue.
	/// </summary>
	public abstract class UpdatableMarkupExtension : MarkupExtension
	{
		private object m_TargetObject;
		private object m_TargetProperty;

		public sealed override object ProvideValue(IServiceProvider serviceProvider)
		{
			var target = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
			if (target != null)
			{
				m_TargetObject = target.TargetObject;
				m_TargetProperty = target.TargetProperty;
			}
			return ProvideValueInternal(serviceProvider);
		}

		protected abstract object ProvideValueInternal(IServiceProvider serviceProvider);

		protected void UpdateValue(object value)
		{
			if (m_TargetObject == null)
				return;
			var dependencyProperty = m_TargetProperty as DependencyProperty;
			var dependencyObject = m_TargetObject as DependencyObject;
			if (dependencyProperty != null && dependencyObject != null)
			{
				// The target may belong to another thread's dispatcher.
				if (dependencyObject.CheckAccess())
					dependencyObject.SetValue(dependencyProperty, value);
				else
					dependencyObject.Dispatcher.Invoke(new Action(() => dependencyObject.SetValue(dependencyProperty, value)));
				return;
			}
			var property = m_TargetProperty as PropertyInfo;
			if (property != null)
				property.SetValue(m_TargetObject, value, null);
		}
	}
}
