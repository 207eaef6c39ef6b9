// Stand-in for Microsoft Project's COM object model (Microsoft.Office.Interop.MSProject): calendars with
// their seven weekdays (1 is Sunday), exceptions and named work weeks, and the shifts of a day.
namespace Microsoft.Office.Interop.MSProject
{
    public class Calendar
    {
        public string Name { get; set; }

        // The calendar this one is based on; a base calendar has none.
        public Calendar BaseCalendar { get; set; }

        public WeekDays WeekDays { get; } = new WeekDays();
        public Exceptions Exceptions { get; } = new Exceptions();
        public WorkWeeks WorkWeeks { get; } = new WorkWeeks();
    }

    public class WeekDays : ItemList<WeekDay>
    {
        public WeekDays()
        {
            for (int day = 1; day <= 7; day++)
            {
                items.Add(new WeekDay());
            }
        }

        public WeekDay this[object Index]
        {
            get { return At(Index); }
        }
    }

    public class WeekDay
    {
        public bool Working { get; set; }
        public string Name { get; set; }
        public Shift Shift1 { get; } = new Shift();
        public Shift Shift2 { get; } = new Shift();
    }

    public class WorkWeekDay : WeekDay
    {
    }

    public class Shift
    {
        public object Start { get; set; }
    }

    public class Exceptions : ItemList<Exception>
    {
        public Exception this[object Index]
        {
            get { return At(Index); }
        }

        public Exception Add(object Start, object Finish, string Name)
        {
            Exception exception = new Exception { Start = Start, Finish = Finish, Name = Name };
            items.Add(exception);
            return exception;
        }
    }

    public class Exception
    {
        public string Name { get; set; }
        public object Start { get; set; }
        public object Finish { get; set; }
    }

    public class WorkWeeks : ItemList<WorkWeek>
    {
        public WorkWeek this[object Index]
        {
            get { return At(Index); }
        }

        protected override string NameOf(WorkWeek item)
        {
            return item.Name;
        }

        public WorkWeek Add(string Name)
        {
            WorkWeek workWeek = new WorkWeek { Name = Name };
            items.Add(workWeek);
            return workWeek;
        }
    }

    public class WorkWeek
    {
        public string Name { get; set; }
        public WorkWeekDays WeekDays { get; } = new WorkWeekDays();
    }

    public class WorkWeekDays : ItemList<WorkWeekDay>
    {
        public WorkWeekDays()
        {
            for (int day = 1; day <= 7; day++)
            {
                items.Add(new WorkWeekDay());
            }
        }
    }
}
