// Stand-in for Microsoft Project's COM object model (Microsoft.Office.Interop.MSProject): a project
// (_IProjectDoc) with its settings, tasks, resources, calendar, task tables, views and window.
// A new project carries the host's defaults for a new plan; dates not yet set read "NA" as in the host.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.MSProject
{
    public class _IProjectDoc
    {
        private readonly Tasks tasks;
        private readonly Resources resources;

        public _IProjectDoc()
        {
            tasks = new Tasks(this, new List<Task>());
            resources = new Resources(this, new List<Resource>());
            ProjectSummaryTask = new Task(this, 0);
        }

        public string Name { get; set; }
        public object Title { get; set; }
        public string Template { get; set; }

        public object Start { get; set; }
        public object ProjectFinish { get; set; }
        public object Finish
        {
            get { return ProjectFinish; }
            set { ProjectFinish = value; }
        }
        public object StatusDate { get; set; }
        public object BaselineStart { get; set; } = "NA";
        public object Start2 { get; set; } = "NA";
        public object Start5 { get; set; } = "NA";

        public bool ScheduleFromStart { get; set; } = true;
        public bool NewTasksCreatedAsManual { get; set; } = true;
        public bool DisplayProjectSummaryTask { get; set; }
        public bool DefaultEffortDriven { get; set; }
        public bool AutoAddResources { get; set; } = true;

        public string CurrentTable { get; set; }

        // The name of the view shown in the active window's top pane.
        public string CurrentView
        {
            get
            {
                View view = Windows.ActiveWindow.TopPane.View();
                return view == null ? null : view.Name;
            }
        }

        public Calendar Calendar { get; set; } = new Calendar();
        public Task ProjectSummaryTask { get; private set; }
        public Tasks Tasks
        {
            get { return tasks; }
        }
        public Resources Resources
        {
            get { return resources; }
        }
        public int ResourceCount
        {
            get { return resources.Count; }
        }
        public Tables TaskTables { get; } = new Tables();
        public Views Views { get; } = new Views();
        public Windows Windows { get; } = new Windows();

        // The top-level tasks.
        public Tasks OutlineChildren
        {
            get
            {
                List<Task> children = new List<Task>();
                foreach (Task task in tasks)
                {
                    if (task.OutlineLevel == 1)
                    {
                        children.Add(task);
                    }
                }
                return new Tasks(this, children);
            }
        }
    }

    public class Project : _IProjectDoc
    {
    }

    public class Tables : ItemList<Table>
    {
        public Table this[object Index]
        {
            get { return At(Index); }
        }

        public Table Add(string Name)
        {
            Table table = new Table { Name = Name };
            items.Add(table);
            return table;
        }
    }

    public class Table
    {
        public string Name { get; set; }
        public TableFields TableFields { get; } = new TableFields();
    }

    public class TableFields : ItemList<TableField>
    {
        public TableField this[object Index]
        {
            get { return At(Index); }
        }

        public TableField Add(PjField Field)
        {
            TableField tableField = new TableField { Field = Field };
            items.Add(tableField);
            return tableField;
        }
    }

    public class TableField
    {
        public PjField Field { get; set; }
        public string Title { get; set; } = "";
        public PjAlignment AlignTitle { get; set; }
        public PjAlignment AlignData { get; set; }
    }
}
