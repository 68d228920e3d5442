/*
 * Reads and writes public instance properties by name and calls Control's protected SetStyle from
 * outside a subclass, all through Type.InvokeMember.
 */
using System.Reflection;

namespace Configurator.Utils
{
    public class ReflectionUtilities
    {

        public static object GetProperty(object Target, string PropertyName)
        {
 
            // The lookup uses the runtime type of Target, so properties declared on derived types
            // are found; a null Target throws before the call.
            return Target.GetType().InvokeMember(PropertyName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty,
                null,
                Target,
                null);
 
        }
 
        public static void SetProperty(object Target, string PropertyName, object Value)
        {
 
            Target.GetType().InvokeMember(PropertyName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty,
                null,
                Target,
                new object[] { Value });
 
        }

        public static void SetControlStyle(System.Windows.Forms.Control control, System.Windows.Forms.ControlStyles style, bool value)
        {
            // style and value are passed in SetStyle's parameter order.
            typeof(System.Windows.Forms.Control).InvokeMember("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, control, new object[] { style, value });
        }
    }
}
