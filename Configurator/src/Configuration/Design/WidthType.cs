/*
 * Three width kinds, Absolute, Procent and None, declared on one line.
 */
namespace Configurator.Configuration.Design
{
    public enum WidthType
    {
        Absolute, Procent, None
    }
}
