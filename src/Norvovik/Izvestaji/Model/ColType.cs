/*
 * Five column kinds numbered from 1, so the default value 0 matches none of them.
 */
namespace Norvovik.Izvestaji.Model
{
    public enum ColType { Text = 1, Image = 2, Link = 3, CheckBox = 4, Html = 5 };
}
