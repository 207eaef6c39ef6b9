// Stand-in for the Access application object (Microsoft.Office.Interop.Access.Application): the
// database a test opens through DBEngine, the forms and reports it designed, DoCmd's open and close,
// CurrentProject and CurrentData. Members reached late-bound by names it does not declare are
// answered by LateBound from what a test put in.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Access.Dao;

namespace Microsoft.Office.Interop.Access
{
    public class _Application : LateBound
    {
        /// <summary>The database files Access can open, by path: what a test put on the disk.</summary>
        public static readonly Dictionary<string, Database> Files = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);

        public Dao.DBEngine DBEngine = new Dao.DBEngine();
        private bool visible;
        private bool quit;

        public string Name { get; set; }

        public bool Visible
        {
            get { Answer(); return visible; }
            set { Answer(); visible = value; }
        }
        public bool UserControl { get; set; }
        /// <summary>The forms and reports the database holds; DoCmd opens them into Forms and Reports.</summary>
        public NamedCollection<Form> FormDesigns = new NamedCollection<Form>();
        public NamedCollection<Report> ReportDesigns = new NamedCollection<Report>();
        public Forms Forms = new Forms();
        public Reports Reports = new Reports();
        public DoCmd DoCmd;
        public CurrentProject CurrentProject;
        public CurrentData CurrentData;
        public Screen Screen = new Screen();
        /// <summary>The tables and queries open in a datasheet, by name.</summary>
        public HashSet<string> OpenObjects = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public _Application()
        {
            DoCmd = new DoCmd(this);
            CurrentProject = new CurrentProject(this);
            CurrentData = new CurrentData(this);
        }

        /// <summary>The database open in the first workspace, or null when none is open.</summary>
        public Database Database
        {
            get
            {
                if (DBEngine.Workspaces.Count == 0 || DBEngine.Workspaces[0].Databases.Count == 0)
                {
                    return null;
                }
                return DBEngine.Workspaces[0].Databases[0];
            }
        }

        /// <summary>Puts a database in the first workspace as the current one.</summary>
        public Database Open(Database database)
        {
            if (DBEngine.Workspaces.Count == 0)
            {
                DBEngine.Workspaces.Add(new Workspace { Name = "#Default Workspace#" });
            }
            Databases databases = DBEngine.Workspaces[0].Databases;
            foreach (Database open in new List<Database>(databases))
            {
                databases.Remove(open);
            }
            databases.Add(database);
            return database;
        }

        /// <summary>An instance that quit no longer answers, as Access's automation object does not.</summary>
        private void Answer()
        {
            if (quit)
            {
                throw new COMException("The object invoked has disconnected from its clients.", unchecked((int)0x80010108));
            }
        }

        public Database CurrentDb()
        {
            Answer();
            Database database = Database;
            if (database == null)
            {
                throw new InvalidOperationException("No database is open.");
            }
            return database;
        }

        /// <summary>
        /// Opens a database a test put in Files under this path (the password must match the
        /// database's). Like Access, it refuses while a database is open.
        /// </summary>
        public void OpenCurrentDatabase(string filepath, bool Exclusive = false, string bstrPassword = "")
        {
            Answer();
            if (Database != null)
            {
                throw new InvalidOperationException("You already have the database open.");
            }
            Database database;
            if (filepath == null || !Files.TryGetValue(filepath, out database))
            {
                throw new System.IO.FileNotFoundException("The database file was not found.", filepath);
            }
            if (!string.IsNullOrEmpty(database.Password) && database.Password != bstrPassword)
            {
                throw new UnauthorizedAccessException("Not a valid password.");
            }
            Open(database);
            foreach (Form form in database.FormDesigns)
            {
                FormDesigns.Add(form);
            }
        }

        public void NewCurrentDatabase(string filepath, AcNewDatabaseFormat FileFormat = AcNewDatabaseFormat.acNewDatabaseFormatUserDefault, object Template = null, string SiteAddress = "", string ListID = "")
        {
            Answer();
            if (Database != null)
            {
                throw new InvalidOperationException("You already have the database open.");
            }
            Database database = new Database { Name = filepath };
            Files[filepath] = database;
            Open(database);
        }

        public void CloseCurrentDatabase()
        {
            OpenObjects.Clear();
            Forms.Clear();
            Reports.Clear();
            if (Database != null)
            {
                DBEngine.Workspaces[0].Databases.Remove(Database);
            }
        }

        public void Quit(AcQuitOption Option = AcQuitOption.acQuitSaveAll)
        {
            Answer();
            CloseCurrentDatabase();
            quit = true;
        }

        /// <summary>
        /// Makes a new form and opens it in design view; a compiled database (no design changes
        /// allowed) or no open database refuses, as Access does.
        /// </summary>
        public Form CreateForm(object Database = null, object FormTemplate = null)
        {
            if (CurrentDb().Compiled)
            {
                throw new InvalidOperationException("You can't create a form in a compiled database.");
            }
            Form form = new Form { Name = "Form" + (FormDesigns.Count + 1) };
            FormDesigns.Add(form);
            DoCmd.OpenForm(form.Name, AcFormView.acDesign);
            return form;
        }

        public int hWndAccessApp()
        {
            return 0;
        }
    }

    public class Application : _Application
    {
    }

    public class DoCmd
    {
        private readonly _Application application;

        public DoCmd(_Application application)
        {
            this.application = application;
        }

        public void OpenForm(object FormName, AcFormView View = AcFormView.acNormal, object FilterName = null, object WhereCondition = null, AcFormOpenDataMode DataMode = AcFormOpenDataMode.acFormPropertySettings, AcWindowMode WindowMode = AcWindowMode.acWindowNormal, object OpenArgs = null)
        {
            Form form = application.FormDesigns[FormName];
            form.CurrentView = View == AcFormView.acDesign ? 0 : 1;
            if (!application.Forms.Contains(form.Name))
            {
                application.Forms.Add(form);
            }
            // As in Access, the form opened last is the active one.
            application.Screen.ActiveForm = form;
        }

        public void OpenReport(object ReportName, AcView View = AcView.acViewNormal, object FilterName = null, object WhereCondition = null, AcWindowMode WindowMode = AcWindowMode.acWindowNormal, object OpenArgs = null)
        {
            Report report = application.ReportDesigns[ReportName];
            report.CurrentView = View == AcView.acViewDesign ? 0 : 1;
            if (!application.Reports.Contains(report.Name))
            {
                application.Reports.Add(report);
            }
        }

        public void OpenTable(object TableName, AcView View = AcView.acViewNormal, AcOpenDataMode DataMode = AcOpenDataMode.acEdit)
        {
            TableDef table = application.CurrentDb().TableDefs[TableName];
            application.Screen.ActiveDatasheet = new Datasheet(table.Rows);
            application.OpenObjects.Add(table.Name);
        }

        public void Close(AcObjectType ObjectType = AcObjectType.acDefault, object ObjectName = null, AcCloseSave Save = AcCloseSave.acSavePrompt)
        {
            string name = Convert.ToString(ObjectName);
            if (ObjectType == AcObjectType.acForm && application.Forms.Contains(name))
            {
                application.Forms.Remove(application.Forms[name]);
            }
            else if (ObjectType == AcObjectType.acReport && application.Reports.Contains(name))
            {
                application.Reports.Remove(application.Reports[name]);
            }
            else if (ObjectType == AcObjectType.acTable || ObjectType == AcObjectType.acQuery)
            {
                application.OpenObjects.Remove(name);
            }
        }
    }

    public class AccessObject : INamed
    {
        public string Name { get; set; }
        public bool IsLoaded { get; set; }
        public AcObjectType Type { get; set; }
    }

    public class AllObjects : NamedCollection<AccessObject>
    {
    }

    public class CurrentProject
    {
        private readonly _Application application;
        private ADODB.Connection connection;

        public CurrentProject(_Application application)
        {
            this.application = application;
        }

        /// <summary>The path of the open database; empty when none is open.</summary>
        public string FullName
        {
            get { return application.Database == null ? "" : application.Database.Name; }
        }

        public ADODB.Connection Connection
        {
            get
            {
                if (connection == null || connection.State == 0)
                {
                    connection = new ADODB.Connection(application.CurrentDb());
                }
                return connection;
            }
        }

        public ADODB.Connection AccessConnection
        {
            get { return Connection; }
        }

        public AllObjects AllForms
        {
            get
            {
                AllObjects all = new AllObjects();
                foreach (Form form in application.FormDesigns)
                {
                    all.Add(new AccessObject { Name = form.Name, Type = AcObjectType.acForm, IsLoaded = application.Forms.Contains(form.Name) });
                }
                return all;
            }
        }

        public AllObjects AllReports
        {
            get
            {
                AllObjects all = new AllObjects();
                foreach (Report report in application.ReportDesigns)
                {
                    all.Add(new AccessObject { Name = report.Name, Type = AcObjectType.acReport, IsLoaded = application.Reports.Contains(report.Name) });
                }
                return all;
            }
        }

        public AllObjects AllMacros = new AllObjects();
        public AllObjects AllModules = new AllObjects();
    }

    public class CurrentData
    {
        private readonly _Application application;

        public CurrentData(_Application application)
        {
            this.application = application;
        }

        public AllObjects AllTables
        {
            get
            {
                AllObjects all = new AllObjects();
                foreach (TableDef table in application.CurrentDb().TableDefs)
                {
                    all.Add(new AccessObject { Name = table.Name, Type = AcObjectType.acTable, IsLoaded = application.OpenObjects.Contains(table.Name) });
                }
                return all;
            }
        }

        public AllObjects AllQueries
        {
            get
            {
                AllObjects all = new AllObjects();
                foreach (QueryDef query in application.CurrentDb().QueryDefs)
                {
                    all.Add(new AccessObject { Name = query.Name, Type = AcObjectType.acQuery, IsLoaded = application.OpenObjects.Contains(query.Name) });
                }
                return all;
            }
        }
    }

    public class Screen
    {
        public Form ActiveForm { get; set; }
        public Datasheet ActiveDatasheet { get; set; }
    }

    /// <summary>An open table's datasheet as Screen.ActiveDatasheet gives it.</summary>
    public partial class Datasheet
    {
        public Datasheet(DataRows rows)
        {
            Recordset = new Dao.Recordset(rows);
        }

        public object Recordset { get; set; }
        public bool FilterOn { get; set; }
    }
}
