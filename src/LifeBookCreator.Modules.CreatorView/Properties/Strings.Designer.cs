namespace LifeBookCreator.Modules.CreatorView.Properties {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen vorzunehmen, bearbeiten Sie die .ResX-Datei und führen Sie ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LifeBookCreator.Modules.CreatorView.Properties.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        public static string BookTitle {
            get {
                return ResourceManager.GetString("BookTitle", resourceCulture);
            }
        }
        
        public static string ChoosePicture {
            get {
                return ResourceManager.GetString("ChoosePicture", resourceCulture);
            }
        }
        
        public static string ChooseSound {
            get {
                return ResourceManager.GetString("ChooseSound", resourceCulture);
            }
        }
        
        public static string ChooseTemplate {
            get {
                return ResourceManager.GetString("ChooseTemplate", resourceCulture);
            }
        }
        
        public static string ChooseVideo {
            get {
                return ResourceManager.GetString("ChooseVideo", resourceCulture);
            }
        }
        
        public static string DeleteLifeBook {
            get {
                return ResourceManager.GetString("DeleteLifeBook", resourceCulture);
            }
        }
        
        public static string DeletePage {
            get {
                return ResourceManager.GetString("DeletePage", resourceCulture);
            }
        }
        
        public static string ErrorMissingFiles {
            get {
                return ResourceManager.GetString("ErrorMissingFiles", resourceCulture);
            }
        }
        
        public static string ExitApplication {
            get {
                return ResourceManager.GetString("ExitApplication", resourceCulture);
            }
        }
        
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        public static string LeavePage {
            get {
                return ResourceManager.GetString("LeavePage", resourceCulture);
            }
        }
        
        public static string LifebookCopyWasSaved {
            get {
                return ResourceManager.GetString("LifebookCopyWasSaved", resourceCulture);
            }
        }
        
        public static string LifebookWasDeleted {
            get {
                return ResourceManager.GetString("LifebookWasDeleted", resourceCulture);
            }
        }
        
        public static string LifebookWasExported {
            get {
                return ResourceManager.GetString("LifebookWasExported", resourceCulture);
            }
        }
        
        public static string LifebookWasSaved {
            get {
                return ResourceManager.GetString("LifebookWasSaved", resourceCulture);
            }
        }
        
        public static string NotifyDialogAlreadyOpen {
            get {
                return ResourceManager.GetString("NotifyDialogAlreadyOpen", resourceCulture);
            }
        }
        
        public static string PageTitle {
            get {
                return ResourceManager.GetString("PageTitle", resourceCulture);
            }
        }
        
        public static string PictureTitle {
            get {
                return ResourceManager.GetString("PictureTitle", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveCopy {
            get {
                return ResourceManager.GetString("SaveCopy", resourceCulture);
            }
        }
        
        public static string SaveLifeBook {
            get {
                return ResourceManager.GetString("SaveLifeBook", resourceCulture);
            }
        }
        
        public static string SavingLifeBook {
            get {
                return ResourceManager.GetString("SavingLifeBook", resourceCulture);
            }
        }
        
        public static string SearchMedium {
            get {
                return ResourceManager.GetString("SearchMedium", resourceCulture);
            }
        }
        
        public static string Sound {
            get {
                return ResourceManager.GetString("Sound", resourceCulture);
            }
        }
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string ToolTipAddPage {
            get {
                return ResourceManager.GetString("ToolTipAddPage", resourceCulture);
            }
        }
        
        public static string ToolTipBack {
            get {
                return ResourceManager.GetString("ToolTipBack", resourceCulture);
            }
        }
        
        public static string ToolTipChangeTemplate {
            get {
                return ResourceManager.GetString("ToolTipChangeTemplate", resourceCulture);
            }
        }
        
        public static string ToolTipCompress {
            get {
                return ResourceManager.GetString("ToolTipCompress", resourceCulture);
            }
        }
        
        public static string ToolTipDelete {
            get {
                return ResourceManager.GetString("ToolTipDelete", resourceCulture);
            }
        }
        
        public static string ToolTipDeletePage {
            get {
                return ResourceManager.GetString("ToolTipDeletePage", resourceCulture);
            }
        }
        
        public static string ToolTipExpand {
            get {
                return ResourceManager.GetString("ToolTipExpand", resourceCulture);
            }
        }
        
        public static string ToolTipExport {
            get {
                return ResourceManager.GetString("ToolTipExport", resourceCulture);
            }
        }
        
        public static string ToolTipFlipLeft {
            get {
                return ResourceManager.GetString("ToolTipFlipLeft", resourceCulture);
            }
        }
        
        public static string ToolTipFlipRight {
            get {
                return ResourceManager.GetString("ToolTipFlipRight", resourceCulture);
            }
        }
        
        public static string ToolTipMenu {
            get {
                return ResourceManager.GetString("ToolTipMenu", resourceCulture);
            }
        }
        
        public static string ToolTipNextPage {
            get {
                return ResourceManager.GetString("ToolTipNextPage", resourceCulture);
            }
        }
        
        public static string ToolTipPreview {
            get {
                return ResourceManager.GetString("ToolTipPreview", resourceCulture);
            }
        }
        
        public static string ToolTipPreviousPage {
            get {
                return ResourceManager.GetString("ToolTipPreviousPage", resourceCulture);
            }
        }
        
        public static string ToolTipRemoveImage {
            get {
                return ResourceManager.GetString("ToolTipRemoveImage", resourceCulture);
            }
        }
        
        public static string ToolTipRemoveSound {
            get {
                return ResourceManager.GetString("ToolTipRemoveSound", resourceCulture);
            }
        }
        
        public static string ToolTipReplaceImage {
            get {
                return ResourceManager.GetString("ToolTipReplaceImage", resourceCulture);
            }
        }
        
        public static string ToolTipReplaceSound {
            get {
                return ResourceManager.GetString("ToolTipReplaceSound", resourceCulture);
            }
        }
        
        public static string ToolTipReplaceVideo {
            get {
                return ResourceManager.GetString("ToolTipReplaceVideo", resourceCulture);
            }
        }
        
        public static string ToolTipRotateLeft {
            get {
                return ResourceManager.GetString("ToolTipRotateLeft", resourceCulture);
            }
        }
        
        public static string ToolTipRotateRight {
            get {
                return ResourceManager.GetString("ToolTipRotateRight", resourceCulture);
            }
        }
        
        public static string ToolTipSave {
            get {
                return ResourceManager.GetString("ToolTipSave", resourceCulture);
            }
        }
        
        public static string ToolTipSaveCopy {
            get {
                return ResourceManager.GetString("ToolTipSaveCopy", resourceCulture);
            }
        }
        
        public static string ToolTipSelectPagePosition {
            get {
                return ResourceManager.GetString("ToolTipSelectPagePosition", resourceCulture);
            }
        }
        
        public static string ToolTipSelectTemplate {
            get {
                return ResourceManager.GetString("ToolTipSelectTemplate", resourceCulture);
            }
        }
        
        public static string ToolTipToolBarToggle {
            get {
                return ResourceManager.GetString("ToolTipToolBarToggle", resourceCulture);
            }
        }
        
        public static string Video {
            get {
                return ResourceManager.GetString("Video", resourceCulture);
            }
        }
        
        public static string VideoTitle {
            get {
                return ResourceManager.GetString("VideoTitle", resourceCulture);
            }
        }
        
        public static string YourText {
            get {
                return ResourceManager.GetString("YourText", resourceCulture);
            }
        }
    }
}
