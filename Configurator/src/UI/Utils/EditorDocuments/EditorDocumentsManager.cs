/*
 * Keeps a static list of editor documents in step with the current configuration and announces
 * each change through DocumentsCollectionChanged. The static constructor hooks the
 * configuration-switch events and builds the first list, and while a configuration is current its
 * Changed event also triggers a rebuild. A rebuild keeps the configuration tree document present,
 * creates a ModuleDocument for each new module and drops documents whose module is gone. When
 * anything changed, it raises one event listing both sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.Configuration;
using Configurator.UI.Utils.Editors;

namespace Configurator.UI.Utils.EditorDocuments
{
    internal class EditorDocumentsManager
    {
        private static EditorDocumentsCollectionChangedEventArgs GetModuleDocumentsChanges()
        {
            var newModules =
                ConfigurationDocument.Current.ToList().Where( n => n is ConfigurationModule ).Cast
                    <ConfigurationModule>().ToList();
            // Modules are compared by default equality. Old {A, B} and new {B, C} add a document
            // for C and remove A's document, leaving B's document instance untouched.
            var oldModules = _allDocuments.OfType<ModuleDocument>().Select( d => d.Module ).ToList();
            var addedModules = newModules.Except( oldModules ).ToList();
            var removedModules = oldModules.Except( newModules ).ToList();
            var addedDocuments = addedModules.Select( m => new ModuleDocument( m ) ).Cast<IEditorDocument>();
            var removedDocuments =
                _allDocuments.OfType<ModuleDocument>().Where( d => removedModules.Contains( d.Module ) ).Cast
                    <IEditorDocument>();
            return new EditorDocumentsCollectionChangedEventArgs( addedDocuments, removedDocuments );
        }

        private static void UpdateDocuments()
        {
            if ( ConfigurationDocument.Current == null )
            {
                if ( _allDocuments.Count > 0 )
                {
                    // With no configuration, every document is removed and reported; an already
                    // empty list raises nothing.
                    List<IEditorDocument> oldDocuments = _allDocuments;
                    _allDocuments = new List<IEditorDocument>();
                    OnDocumentsCollectionChanged( new EditorDocumentsCollectionChangedEventArgs(
                                                      new List<IEditorDocument>(), oldDocuments ) );
                }
                return;
            }
            var addedDocuments = new List<IEditorDocument>();
            var removedDocuments = new List<IEditorDocument>();
            if ( !_allDocuments.Contains( ConfigurationTreeDocument.Current ) )
                addedDocuments.Add( ConfigurationTreeDocument.Current );
            EditorDocumentsCollectionChangedEventArgs moduleDocumentsChanges = GetModuleDocumentsChanges();
            addedDocuments.AddRange( moduleDocumentsChanges.AddedDocuments );
            removedDocuments.AddRange( moduleDocumentsChanges.RemovedDocuments );
            if ( addedDocuments.Count > 0 || removedDocuments.Count > 0 )
            {
                // A new list replaces the old one instead of being changed in place.
                _allDocuments =
                    _allDocuments.Except( removedDocuments ).Concat( addedDocuments ).ToList();
                OnDocumentsCollectionChanged( new EditorDocumentsCollectionChangedEventArgs( addedDocuments,
                                                                                             removedDocuments ) );
            }
        }

        static EditorDocumentsManager()
        {
            ConfigurationDocument.BeforeCurrentConfigurationChanged += ConfigurationDocument_BeforeCurrentConfigurationChanged;
            ConfigurationDocument.CurrentConfigurationChanged += ConfigurationDocument_CurrentConfigurationChanged;
            UpdateDocuments();
        }

        private static void ConfigurationDocument_BeforeCurrentConfigurationChanged( object sender, EventArgs e )
        {
            // Runs while the old configuration is still current, so its Changed handler can be
            // detached before the switch.
            if ( ConfigurationDocument.Current != null )
                ConfigurationDocument.Current.Changed -= CurrentConfiguration_Changed;
        }

        private static void ConfigurationDocument_CurrentConfigurationChanged( object sender, EventArgs e )
        {
            // Attaching before rebuilding means later edits to the new configuration also trigger
            // rebuilds.
            if ( ConfigurationDocument.Current != null )
                ConfigurationDocument.Current.Changed += CurrentConfiguration_Changed;
            UpdateDocuments();
        }

        private static void CurrentConfiguration_Changed( object sender, EventArgs e )
        {
            UpdateDocuments();
        }


        public static event EventHandler<EditorDocumentsCollectionChangedEventArgs> DocumentsCollectionChanged;

        private static void OnDocumentsCollectionChanged( EditorDocumentsCollectionChangedEventArgs eventArgs )
        {
            if ( DocumentsCollectionChanged != null )
                DocumentsCollectionChanged( typeof( EditorDocumentsManager ), eventArgs );
        }

        private static List<IEditorDocument> _allDocuments = new List<IEditorDocument>();

        public static IEnumerable<IEditorDocument> AllDocuments
        {
            get { return _allDocuments; }
        }

        /// <summary>
        /// Documents of the editors visible in the active editor container, or an empty list when
        /// no container is active.
        /// </summary>
        public static IEnumerable<IEditorDocument> GetCurrentWindowDocuments()
        {
            if ( EditorsManager.ActiveEditorContainer != null )
                return EditorsManager.ActiveEditorContainer.GetVisibleEditors().Select( e => e.EditedDocument ).ToList();
            else return new List<IEditorDocument>();
        }
    }
}
