/*
 * Holds public const strings that label commands and actions, grouped by related operations, with
 * no state and no methods, so code reads a field directly and no call order applies. Because they
 * are const, the compiler copies each value into any code that reads it, so a changed value
 * reaches another assembly only after that assembly is rebuilt. Values mix two styles: lowercase
 * phrases with spaces such as "attach DWG", and single PascalCase words such as "PublishPDF".
 */
namespace FeatureTracking
{
    /// <summary>
    /// Every value below differs from every other, even when case is ignored, so no two labels
    /// compare equal; new values must stay distinct to keep that true.
    /// </summary>
    public class FTConst
    {
        #region Constant
        /// <summary>
        /// These base labels are single lowercase words, and later labels such as "attach DWG" or
        /// "insert image" start with the same words, so a prefix test like StartsWith("attach")
        /// would match those too.
        /// </summary>
        public const string FEATURE_TRACKING_CMD_OPEN = "open";
        public const string FEATURE_TRACKING_CMD_REFATTACH = "attach";
        public const string FEATURE_TRACKING_CMD_REFINSERT = "insert";
        public const string FEATURE_TRACKING_CMD_EXPORT = "export";
        
        public const string FEATURE_TRACKING_CMD_ATTRLOAD = "load attributes";
        public const string FEATURE_TRACKING_CMD_ATTRSAVE = "save attributes";
        public const string FEATURE_TRACKING_CMD_SAVEAS = "save as";
        /// <summary>
        /// Each value is "attach " followed by what is attached, for example REFATTACHDLINK holds
        /// "attach data link", so the value text, not the field-name suffix, is what tells them
        /// apart.
        /// </summary>
        public const string FEATURE_TRACKING_CMD_REFATTACHDLINK = "attach data link";
        public const string FEATURE_TRACKING_CMD_REFATTACHDWF = "attach DWF";
        public const string FEATURE_TRACKING_CMD_REFATTACHDWG = "attach DWG";
        public const string FEATURE_TRACKING_CMD_REFATTACHDGN = "attach DGN";
        public const string FEATURE_TRACKING_CMD_REFATTACHIMG = "attach image";
        public const string FEATURE_TRACKING_CMD_REFATTACHPDF = "attach PDF";
        public const string FEATURE_TRACKING_CMD_REFATTACHPCLOUD = "attach point cloud";
        public const string FEATURE_TRACKING_CMD_REFINSERTIMG = "insert image";
        public const string FEATURE_TRACKING_CMD_REFPLACEONSHEET = "place on sheet";
        public const string FEATURE_TRACKING_CMD_SHEETIMPORTLAYOUT = "sheet import as layout";
        /// <summary>
        /// Labels come in ask/delete pairs per kind, each built as "missing ", the kind, then "ask"
        /// or "delete"; for example ASKPCLOUD holds "missing point cloud ask".
        /// </summary>
        public const string FEATURE_TRACKING_CMD_REFMISSING_ASKDWG = "missing DWG ask";
        public const string FEATURE_TRACKING_CMD_REFMISSING_DELDWG = "missing DWG delete";
        public const string FEATURE_TRACKING_CMD_REFMISSING_ASKDLINK = "missing data link ask";
        public const string FEATURE_TRACKING_CMD_REFMISSING_DELDLINK = "missing data link delete";
        public const string FEATURE_TRACKING_CMD_REFMISSING_ASKIMAGE = "missing image ask";
        public const string FEATURE_TRACKING_CMD_REFMISSING_DELIMAGE = "missing image delete";
        public const string FEATURE_TRACKING_CMD_REFMISSING_ASKUNDERLAY = "missing underlay ask";
        public const string FEATURE_TRACKING_CMD_REFMISSING_DELUNDERLAY = "missing underlay delete";
        public const string FEATURE_TRACKING_CMD_REFMISSING_ASKPCLOUD = "missing point cloud ask";
        public const string FEATURE_TRACKING_CMD_REFMISSING_DELPCLOUD = "missing point cloud delete";

        /// <summary>
        /// The create pair differs only by a trailing " reference" and the synchronize pair only by
        /// " references", so matching must be exact rather than by prefix.
        /// </summary>
        public const string FEATURE_TRACKING_CMD_REFCREATEDSHCUT = "create data shortcut";
        public const string FEATURE_TRACKING_CMD_REFCREATEDSHCUTREF = "create data shortcut reference";
        public const string FEATURE_TRACKING_CMD_REFREMOVEDSHCUT = "remove data shortcut";
        public const string FEATURE_TRACKING_CMD_REFSYNCDSHCUT = "synchronize data shortcut";
        public const string FEATURE_TRACKING_CMD_REFSYNCDSHCUTREFS = "synchronize data shortcut references";

        public const string FEATURE_TRACKING_CMD_REFRESHDSHCUTPRJ = "refresh data shortcut project";
        public const string FEATURE_TRACKING_CMD_IMPORTDSHCUTPRJ = "import data shortcut project";
        public const string FEATURE_TRACKING_CMD_EXPORTDSHCUTPRJ = "export data shortcut project";



        /// <summary>
        /// From here most values switch to PascalCase without spaces, and some differ from their
        /// field names, such as DETACH holding "DetachFromCentral".
        /// </summary>
        public const string FEATURE_TRACKING_CMD_ETRANSMIT = "eTransmit";
        public const string FEATURE_TRACKING_CMD_DETACH = "DetachFromCentral";
        public const string FEATURE_TRACKING_CMD_PUBLISHPDF = "PublishPDF";
        public const string FEATURE_TRACKING_CMD_PUBLISHDWG = "PublishDWG";

        // revit
        public const string FEATURE_TRACKING_CMD_PUBLISHRFA = "PublishRFA";
        public const string FEATURE_TRACKING_CMD_PUBLISHIMPR = "PublishIMPR";
        public const string FEATURE_TRACKING_CMD_PUBLISHREPORT = "PublishReport";

        /// <summary>
        /// Unlike its Publish neighbours, this value starts with "Using", so a test for the
        /// "Publish" prefix would not match it.
        /// </summary>
        public const string FEATURE_TRACKING_CMD_VERSIONPUBLISH = "UsingVersionOnPublish";

        public const string FEATURE_TRACKING_CMD_LINKFROMPW = "LinkFromProjectWise";

        // revit
        public const string FEATURE_TRACKING_CMD_LOADRFA = "LoadRFA";

        //inventor
        public const string FEATURE_TRACKING_CMD_IMPORT = "Import";
        public const string FEATURE_TRACKING_CMD_OPENITEM = "OpenItem";

        //autocad
        public const string FEATURE_TRACKING_CMD_LINKFROMSHARE = "LinkFromShare";

        /// <summary>
        /// The _PWDI and _PS suffixes split create and load into two pairs whose values end in "PW"
        /// and "Share".
        /// </summary>
        public const string FEATURE_TRACKING_CMD_CREATEPRJ_PWDI = "CreateProjectPW";
        public const string FEATURE_TRACKING_CMD_LOADPRJ_PWDI = "LoadProjectPW";

        public const string FEATURE_TRACKING_CMD_CREATEPRJ_PS = "CreateProjectShare";
        public const string FEATURE_TRACKING_CMD_LOADPRJ_PS = "LoadProjectShare";


        // archibus
        public const string FEATURE_TRACKING_CMD_CREATEASSET = "CreateAsset";
        public const string FEATURE_TRACKING_CMD_CREATECOMP = "CreateComponent";
        public const string FEATURE_TRACKING_CMD_CREATEPERS = "CreatePerson";
        public const string FEATURE_TRACKING_CMD_CREATELOC = "CreateLocation";
        public const string FEATURE_TRACKING_CMD_CREATEITEM = "CreateItem";
        public const string FEATURE_TRACKING_CMD_CREATEMAPPING = "CreateMapping";

        // Office
        public const string FEATURE_TRACKING_CMD_INSERTURL = "insert URL";
        public const string FEATURE_TRACKING_CMD_EXPORTATTACHMENT = "export attachment";
        /// <summary>
        /// The year appears only as text inside the label; these constants carry no numeric value.
        /// </summary>
        public const string FEATURE_TRACKING_CMD_OFFICE2016 = "version 2016";
        public const string FEATURE_TRACKING_CMD_OFFICE2019 = "version 2019";
        public const string FEATURE_TRACKING_CMD_LINKSEDITORIG = "edit original link";
        public const string FEATURE_TRACKING_CMD_LINKSEDITLAYOUTSELECTION = "edit link layout selection";
        public const string FEATURE_TRACKING_CMD_LINKSUPDATE = "update link";
        public const string FEATURE_TRACKING_CMD_LINKSEMBED = "embed link";
        public const string FEATURE_TRACKING_CMD_SWATCHESLOAD = "load swatches";
        public const string FEATURE_TRACKING_CMD_SWATCHESSAVE = "save swatches";
        public const string FEATURE_TRACKING_CMD_STRUCTUREEXPORT = "export structure";
        public const string FEATURE_TRACKING_CMD_STRUCTUREIMPORT = "import structure";
        public const string FEATURE_TRACKING_CMD_SAVECOPY = "save copy";
        public const string FEATURE_TRACKING_CMD_IMPORTXML = "import xml";

        /// <summary>
        /// "save as book" begins with the same text as SAVEAS ("save as"), another place where a
        /// prefix test would overlap.
        /// </summary>
        public const string FEATURE_TRACKING_CMD_BOOKADDDOC = "add document to book";
        public const string FEATURE_TRACKING_CMD_BOOKNEW = "new book";
        public const string FEATURE_TRACKING_CMD_BOOKSAVEAS = "save as book";

        #endregion
    }
}
