using System.Windows;

using Configurator.Configuration;

namespace Configurator.UI.Utils
{
    partial class BrandHardcodeResourses
    {
    }
}
