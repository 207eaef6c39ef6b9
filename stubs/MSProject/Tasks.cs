// Stand-in for Microsoft Project's COM object model (Microsoft.Office.Interop.MSProject): tasks, resources
// and the assignments between them. A task's ID is its row; its outline children follow from the outline
// levels; its resources and resource names follow from its assignments, as in the host.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.MSProject
{
    public class Tasks : ItemList<Task>
    {
        private readonly _IProjectDoc project;

        internal Tasks(_IProjectDoc project, List<Task> tasks)
        {
            this.project = project;
            items.AddRange(tasks);
        }

        public Task this[object Index]
        {
            get { return At(Index); }
        }

        // Adds a row at the end of the project; a new task is manual and effort-driven as the project's
        // settings for new tasks say.
        public Task Add(string Name)
        {
            Task task = new Task(project, project.Tasks.Count + 1) { Name = Name };
            task.Manual = project.NewTasksCreatedAsManual;
            task.EffortDriven = project.DefaultEffortDriven;
            project.Tasks.items.Add(task);
            return task;
        }
    }

    public class Task
    {
        private readonly _IProjectDoc project;

        internal Task(_IProjectDoc project, int id)
        {
            this.project = project;
            ID = id;
            Assignments = new Assignments(project, new List<Assignment>());
        }

        public int ID { get; private set; }
        public string Name { get; set; }
        public string Notes { get; set; } = "";
        public string Calendar { get; set; }
        public short OutlineLevel { get; set; } = 1;
        public string Predecessors { get; set; } = "";
        public string Successors { get; set; } = "";

        public object Active { get; set; } = true;
        public object Manual { get; set; }
        public object Milestone { get; set; } = false;
        public object Recurring { get; set; } = false;
        public object EffortDriven { get; set; }
        public object Priority { get; set; } = 500;
        public object PercentComplete { get; set; } = 0;

        public object Duration { get; set; }
        public object ScheduledDuration { get; set; }
        public object WorkVariance { get; set; }
        public object Start { get; set; }
        public object Finish { get; set; }
        public object ConstraintType { get; set; }
        public object ConstraintDate { get; set; }
        public object Deadline { get; set; } = "NA";
        public object Baseline2Start { get; set; } = "NA";

        public Assignments Assignments { get; private set; }

        // The resources assigned to the task, in the order they were assigned.
        public Resources Resources
        {
            get
            {
                List<Resource> resources = new List<Resource>();
                foreach (Assignment assignment in Assignments)
                {
                    resources.Add(assignment.Resource);
                }
                return new Resources(project, resources);
            }
        }

        public string ResourceNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (Resource resource in Resources)
                {
                    names.Add(resource.Name);
                }
                return string.Join(",", names);
            }
        }

        // The rows below this task one outline level deeper, up to the next task at this level or above.
        public Tasks OutlineChildren
        {
            get
            {
                List<Task> children = new List<Task>();
                for (int row = ID + 1; row <= project.Tasks.Count; row++)
                {
                    Task task = project.Tasks[row];
                    if (task.OutlineLevel <= OutlineLevel)
                    {
                        break;
                    }
                    if (task.OutlineLevel == OutlineLevel + 1)
                    {
                        children.Add(task);
                    }
                }
                return new Tasks(project, children);
            }
        }
    }

    public class Resources : ItemList<Resource>
    {
        private readonly _IProjectDoc project;

        internal Resources(_IProjectDoc project, List<Resource> resources)
        {
            this.project = project;
            items.AddRange(resources);
        }

        public Resource this[object Index]
        {
            get { return At(Index); }
        }

        protected override string NameOf(Resource item)
        {
            return item.Name;
        }

        // A new resource is a work resource whose calendar is based on the project calendar.
        public Resource Add(string Name)
        {
            Resource resource = new Resource(project) { Name = Name };
            project.Resources.items.Add(resource);
            return resource;
        }
    }

    public class Resource
    {
        private readonly _IProjectDoc project;

        internal Resource(_IProjectDoc project)
        {
            this.project = project;
            Calendar = new Calendar { BaseCalendar = project.Calendar };
        }

        public string Name { get; set; }
        public PjResourceTypes Type { get; set; } = PjResourceTypes.pjResourceTypeWork;
        public string Group { get; set; }
        public string MaterialLabel { get; set; }
        public object Overallocated { get; set; } = false;
        public object MaxUnits { get; set; } = 1.0;
        public object StandardRate { get; set; }
        public object OvertimeRate { get; set; }
        public object CostPerUse { get; set; }
        public object Cost { get; set; }
        public object AccrueAt { get; set; }

        // The resource's own calendar.
        public Calendar Calendar { get; private set; }

        // The name of the calendar the resource's calendar is based on.
        public string BaseCalendar
        {
            get { return Calendar.BaseCalendar == null ? "" : Calendar.BaseCalendar.Name; }
        }

        // The resource's assignments, in task order.
        public Assignments Assignments
        {
            get
            {
                List<Assignment> assignments = new List<Assignment>();
                foreach (Task task in project.Tasks)
                {
                    foreach (Assignment assignment in task.Assignments)
                    {
                        if (assignment.Resource == this)
                        {
                            assignments.Add(assignment);
                        }
                    }
                }
                return new Assignments(project, assignments);
            }
        }
    }

    public class Assignments : ItemList<Assignment>
    {
        private readonly _IProjectDoc project;

        internal Assignments(_IProjectDoc project, List<Assignment> assignments)
        {
            this.project = project;
            items.AddRange(assignments);
        }

        public Assignment this[object Index]
        {
            get { return At(Index); }
        }

        // Assigns the project's resource of that number or name to the task.
        public Assignment Add(object ResourceID)
        {
            Assignment assignment = new Assignment { Resource = project.Resources[ResourceID] };
            items.Add(assignment);
            return assignment;
        }
    }

    public class Assignment
    {
        internal Resource Resource;

        public object Cost { get; set; }
    }
}
