using System;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

namespace Configurator.UI.Utils
{
	/// <summary>
	/// A markup extension that remembers the object and property it was applied to, so a
	/// subclass can later push a new value there with UpdateValue. The object is held weakly, so
	/// a closed window is not kept alive by the extension.
	/// </summary>
	public abstract class UpdatableMarkupExtension : MarkupExtension
	{
		private WeakReference m_TargetObject;
		private object m_TargetProperty;

		public sealed override object ProvideValue(IServiceProvider serviceProvider)
		{
			var target = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
			if (target != null)
			{
				m_TargetObject = new WeakReference(target.TargetObject);
				m_TargetProperty = target.TargetProperty;
			}
			return ProvideValueInternal(serviceProvider);
		}

		protected abstract object ProvideValueInternal(IServiceProvider serviceProvider);

		/// <summary>
		/// False once the object it was applied to has been collected.
		/// </summary>
		protected bool TargetAlive
		{
			get { return m_TargetObject == null || m_TargetObject.IsAlive; }
		}

		protected void UpdateValue(object value)
		{
			object targetObject = m_TargetObject == null ? null : m_TargetObject.Target;
			if (targetObject == null)
				return;
			var dependencyProperty = m_TargetProperty as DependencyProperty;
			var dependencyObject = targetObject as DependencyObject;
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
				property.SetValue(targetObject, value, null);
		}
	}
}
