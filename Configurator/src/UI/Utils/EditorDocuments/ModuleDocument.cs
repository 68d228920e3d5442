/*
 * Ties a configuration module to a file in the current configuration's modules folder and to an
 * editor window chosen by the module's runtime type. LoadText reads that file for searching when
 * no editor is open. Open and Activate reuse an already open form for the module, or create one
 * through MainForm.Current if none is found. The text editor that TextEditorDocument searches and
 * edits is the first ScintillaCodeEditor inside that window.
 */
using System.Linq;
using Configurator.Configuration;
using Configurator.UI.Forms;
using Configurator.UI.Utils.Editors;
using System.IO;
using System.Windows.Forms;

namespace Configurator.UI.Utils.EditorDocuments
{
  internal class ModuleDocument : TextEditorDocument
  {
    public ConfigurationModule Module { get; private set; }

    public ModuleDocument(ConfigurationModule module)
    {
      this.Module = module;
    }

    /// <summary>
    /// Joins the modules folder of ConfigurationDocument.Current with Module.Module. Path.Combine
    /// returns the second part alone when it is a rooted path.
    /// </summary>
    protected virtual string ModuleFileName
    {
      get
      {
        return Path.Combine(ConfigurationDocument.Current.ModulesFolder, Module.Module);
      }
    }

    protected override string LoadText()
    {
      string text;
      // A missing file gives empty text, and an empty text makes SubstringMatch report no match.
      if (File.Exists(ModuleFileName))
      {
        using (StreamReader sr = new StreamReader(ModuleFileName))
        {
          text = sr.ReadToEnd();
        }
      }
      else
      {
        return "";
      }

      return text;
    }

    protected override ITextEditor GetOpenedEditor()
    {
      return GetCodeEditor();
    }

    /// <summary>
    /// Returns null when no matching window is open or when the window holds no
    /// ScintillaCodeEditor. When there are several, only the first one is used.
    /// </summary>
    public ICodeEditor GetCodeEditor()
    {
      IEditorContainerWindow window = FindWindow() as IEditorContainerWindow;
      if (window == null) return null;
      return window.GetAllEditors().OfType<ScintillaCodeEditor>().FirstOrDefault();
    }

    protected virtual MdiChildBase CreateNewWindow()
    {
      if (Module is GlobalMenuModule)
      {
        return MainForm.Current.NewGlobalMenuEditor(Module);
      }
      else if (Module is GlobalModule || Module is SecondaryGlobalModule)
      {
        return MainForm.Current.NewGlobalModuleEditor(Module);
      }
      else if (Module is ConfigurationForm)
      {
        // A form module without a FormDesign node gets no window, so Open returns false for it.
        if (Module.Nodes.OfType<FormDesign>().FirstOrDefault() == null) return null;

        return MainForm.Current.NewDesignEditor(Module.Nodes.OfType<FormDesign>().First());
      }
      else
      {
        return null;
      }
    }

    protected virtual MdiChildBase FindWindow()
    {
      if (Module is GlobalMenuModule)
      {
        // Any open global menu editor counts. The other kinds must hold this exact Module
        // instance.
        return Application.OpenForms.OfType<GlobalMenuEditorForm>().FirstOrDefault();
      }
      else if (Module is GlobalModule || Module is SecondaryGlobalModule)
      {
        return Application.OpenForms.OfType<GlobalModuleEditorForm>().FirstOrDefault(f => f.GlobalModule == Module);
      }
      else if (Module is ConfigurationForm)
      {
        return Application.OpenForms.OfType<DesignEditorForm>().FirstOrDefault(f => f.ConfigurationForm == Module);
      }
      else
        return null;
    }

    protected MdiChildBase OpenEditorWindow()
    {
      // Looks for an existing window before creating one. The result is null for module types that
      // no branch handles.
      MdiChildBase window = FindWindow() ?? CreateNewWindow();
      // Selecting tab index 1 and focusing ModuleEdit brings the design form's code editor forward
      // before text is selected in it.
      if (window is DesignEditorForm)
      {
        ((DesignEditorForm)window).tabControlDesignModule.SelectedIndex = 1;
        ((Control)((DesignEditorForm)window).ModuleEdit).Focus();
      }
      return window;
    }

    public override bool Open()
    {
      return OpenEditorWindow() != null;
    }

    public override void Activate()
    {
      MdiChildBase window = OpenEditorWindow();
      // Skips Activate when the window is already the active MDI child.
      if (window != null && MainForm.Current.ActiveMdiChild != window)
      {
        window.Activate();
      }
    }
  }
}
