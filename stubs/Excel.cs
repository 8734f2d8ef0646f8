// Plain stand-in for Excel driven through COM (the Excel interop namespace), which this machine
// does not have. Only the members ToExcel calls; showing a workbook writes its name and its
// filled cells to standard output, one line "R{row}C{col}<TAB>{value}" each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Excel
{
    /// <summary>
    /// Holds the Application property, which C# does not allow in the class of the same name.
    /// </summary>
    class _Application
    {
        public Application Application { get { return (Application)this; } }
    }

    class Application : _Application
    {
        bool visible;
        public Workbooks Workbooks = new Workbooks();
        /// <summary>
        /// The first sheet of the workbook added or opened last.
        /// </summary>
        public Range Cells { get { return ((Worksheet)Workbooks[Workbooks.list.Count].Worksheets.get_Item(1)).Cells; } }
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                for (int i = 1; value && i <= Workbooks.list.Count; i++)
                {
                    Workbooks[i].Show();
                }
            }
        }
        public void Quit() { }
    }

    class Workbooks
    {
        internal ArrayList list = new ArrayList();
        public Workbook this[int index] { get { return (Workbook)list[index - 1]; } }
        public Workbook Add(object template)
        {
            list.Add(new Workbook("工作簿" + (list.Count + 1)));
            return this[list.Count];
        }
        /// <summary>
        /// Like Excel, throws when the file does not exist; the file's content is not read.
        /// </summary>
        public Workbook Open(string filename, params object[] options)
        {
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException("找不到文件 " + filename, filename);
            }
            list.Add(new Workbook(Path.GetFileName(filename)));
            return this[list.Count];
        }
    }

    class Workbook
    {
        string name;
        public Sheets Worksheets = new Sheets();
        internal Workbook(string name) { this.name = name; }
        internal void Show()
        {
            Console.WriteLine(name);
            foreach (KeyValuePair<Tuple<int, int>, object> cell in ((Worksheet)Worksheets.get_Item(1)).Cells.cells)
            {
                Console.WriteLine("R" + cell.Key.Item1 + "C" + cell.Key.Item2 + "\t" + cell.Value);
            }
        }
    }

    class Sheets
    {
        Worksheet sheet = new Worksheet();
        public object get_Item(object index) { return sheet; }
    }

    class Worksheet
    {
        public Range Cells = new Range();
        public void Activate() { }
    }

    class Range
    {
        internal SortedDictionary<Tuple<int, int>, object> cells = new SortedDictionary<Tuple<int, int>, object>();
        public object this[int row, int column] { set { cells[Tuple.Create(row, column)] = value; } }
    }
}
