/*
 * Stand-in for the HtmlHelp library (a reader of compiled .chm help files, not in this project).
 * The program keeps a help-system field that it never fills, and TopicsDlg lists IndexTopic
 * entries by their title; the help pages themselves are plain .htm files shown by FormHelp.
 */
namespace HtmlHelp
{
    /// <summary>
    /// One entry of a help index, listed by its title.
    /// </summary>
    public class IndexTopic
    {
        public IndexTopic(string title)
        {
            Title = title;
        }

        public string Title { get; private set; }
    }

    /// <summary>
    /// A loaded help system; FormHelp only holds a reference to one.
    /// </summary>
    public class HtmlHelpSystem
    {
    }
}
