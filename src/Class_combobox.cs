/*
 * Pairs a display text with a value string, both starting empty, exposed through internal
 * properties.
 */
namespace 人事信息管理软件
{
    class Class_combobox
    {
        string text = "";
        string value = "";
        internal string Text
        {
        get { return text; }
        set { text = value; }
        }
        internal string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
