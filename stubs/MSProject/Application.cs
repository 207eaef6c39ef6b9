// Stand-in for Microsoft Project's COM object model (Microsoft.Office.Interop.MSProject): the application,
// its open projects, windows, panes, views and table cells. A test fills it; it answers from what it holds.
using System;

namespace Microsoft.Office.Interop.MSProject
{
    public class _MSProject
    {
        private readonly Projects projects = new Projects();

        public Projects Projects
        {
            get { return projects; }
        }

        // The project last added or activated.
        public Project ActiveProject
        {
            get { return projects.Active; }
        }

        public Window ActiveWindow
        {
            get { return ActiveProject == null ? null : ActiveProject.Windows.ActiveWindow; }
        }

        public string DefaultView { get; set; }

        public PjWindowState WindowState { get; set; }

        // The cell last selected in the view shown in the active window's top pane.
        public Cell ActiveCell
        {
            get
            {
                Window window = ActiveWindow;
                return window.TopPane.View()[window.ActiveRow, window.ActiveColumn];
            }
        }

        // RowRelative true counts Row from the active cell's row; false (0) takes Row as it is.
        public bool SelectCell(object Row, object Column, object RowRelative)
        {
            Window window = ActiveWindow;
            int row = Convert.ToInt32(Row);
            if (Convert.ToBoolean(RowRelative))
            {
                row += window.ActiveRow;
            }
            window.ActiveRow = row;
            window.ActiveColumn = Convert.ToInt32(Column);
            return true;
        }

        // Shows in the active window's top pane the active project's view of that Name or, with no name,
        // its first view of that ViewType. Returns false when the project has no such view.
        public bool ViewApplyEx(object Name, object SinglePane, object Toggle, object NewWindow, object ViewType)
        {
            foreach (View view in ActiveProject.Views)
            {
                if (Name is string ? view.Name == (string)Name : ViewType is PjViewType && view.Type == (PjViewType)ViewType)
                {
                    ActiveWindow.TopPane = new Pane(view);
                    return true;
                }
            }
            return false;
        }
    }

    public class Application : _MSProject
    {
    }

    public class Projects : ItemList<Project>
    {
        internal Project Active;

        // A new project becomes the active one, as in the host.
        public Project Add()
        {
            Project project = new Project();
            items.Add(project);
            Active = project;
            return project;
        }
    }

    public class Windows
    {
        public Window ActiveWindow { get; } = new Window();
    }

    public class Window
    {
        internal int ActiveRow;
        internal int ActiveColumn;

        public Pane TopPane { get; set; } = new Pane(null);

        // Null while the window is not split.
        public Pane BottomPane { get; set; }
    }

    public class Pane
    {
        private readonly View view;

        public Pane(View view)
        {
            this.view = view;
        }

        public View View()
        {
            return view;
        }
    }

    public class Views : ItemList<View>
    {
        public View Add(View view)
        {
            items.Add(view);
            return view;
        }
    }

    public class View
    {
        private readonly System.Collections.Generic.Dictionary<long, Cell> cells = new System.Collections.Generic.Dictionary<long, Cell>();

        public string Name { get; set; }

        public PjViewType Type { get; set; }

        public PjViewScreen Screen { get; set; }

        // The cell at a row and column of the view's table; a cell nobody filled has no text.
        public Cell this[int row, int column]
        {
            get
            {
                long key = ((long)row << 32) | (uint)column;
                Cell cell;
                if (!cells.TryGetValue(key, out cell))
                {
                    cell = new Cell();
                    cells.Add(key, cell);
                }
                return cell;
            }
        }
    }

    public class Cell
    {
        public string Text { get; set; }

        public PjColor CellColor { get; set; }
    }
}
