/*
 * Pulls task data out of JSON exports by splitting the raw text on literal markers, fixed
 * indentation and line breaks rather than by parsing JSON, and turns it into Aspose MapiTask
 * objects. ParserTasksFromJson reads one export and fills title, id and icalUID through its ref
 * parameters. For the task layout it also builds one MapiTask from the first task entry, appends
 * it to the shared tasks list, and reports the layout it met as 8, 15 or 0. ParserTaskListFromJson
 * reads a list export for a count, a value and an id. createLogFile appends a line to a text file
 * in the temp folder. All three catch every exception inside, so failure shows only as a 0 result,
 * unchanged ref values or a missing log line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

using System.Text.RegularExpressions;
using System.IO.Compression;

using System.Security.Cryptography;


using Aspose.Email.Mapi;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Shared result list for ParserTasksFromJson. Each run through the task branch that
        /// reaches the end adds one entry, so repeated calls keep adding to the same list.
        /// </summary>
        List<MapiTask> tasks = new List<MapiTask>();
        /// <summary>
        /// Set once when the window object is constructed. createLogFile builds the log path from
        /// it, and Path.GetTempPath returns a folder path ending in a directory separator.
        /// </summary>
        string tmpPath = Path.GetTempPath();

        /// <summary>
        /// Returns 8 for the layout whose tasks array text is "\n    {", 15 for the layout whose
        /// text is "\n    },", and 0 when the file is missing, the layout matches neither, or
        /// anything throws. Only the 15 branch creates and stores a MapiTask. The ref parameters
        /// are written as values are found, so a call that fails partway returns 0 while keeping
        /// whatever was already assigned.
        /// </summary>
        int ParserTasksFromJson(string fileName, ref string title, ref string id, ref string icalUID)
        {
            // Every failure below lands in this empty catch: a missing marker makes arr[1] throw,
            // and so do a too-short Substring and an unparsable date. The method then falls to the
            // final return 0.
            try
            {
                // A missing file skips everything, returns 0 and leaves all three ref values as
                // the caller passed them.
                if (File.Exists(fileName) == true)
                {

                    // The whole file is decoded as UTF-8 into one string. Every later search runs
                    // on this text or on pieces cut from it.
                    byte[] content = File.ReadAllBytes(fileName);
                    string str = Encoding.UTF8.GetString(content);
                    // The bracket is escaped because Regex.Split treats the marker as a pattern.
                    // When the marker is absent, the split yields a single element and the arr[1]
                    // below throws into the outer catch.
                    string[] arr = Regex.Split(str, "\"taskLists\": \\[");
                    if (arr.Length > 0)
                    {
                        string s = arr[1];
                        // Searches only the text after taskLists. The part after the first tasks
                        // array marker becomes s.
                        arr = Regex.Split(s, "\"tasks\": \\[");
                        if (arr.Length > 1)
                        {
                            s = arr[1];
                            // The separator is a newline, two spaces and a closing brace. arr[0]
                            // is therefore exactly the text between "tasks": [ and the first brace
                            // closed at that indentation.
                            arr = Regex.Split(s, "\n  }");
                            if (arr.Length > 0)
                            {
                                // That exact text decides the branch. "\n    {" leads to the
                                // header-only path returning 8, "\n    }," leads to the task path
                                // returning 15, and any other text, even with different
                                // whitespace, falls through to 0.
                                if (arr[0] == "\n    {")
                                {
                                    string p = string.Empty;
                                    // Three passes with the same extraction, one per key. Pass 0
                                    // fills title, pass 1 fills id and pass 2 fills icalUID from
                                    // the selfLink key.
                                    for (int i = 0; i < 3; i++)
                                    {
                                        if (i == 0)
                                            p = "\"title\": ";
                                        else
                                            if (i == 1)
                                                p = "\"id\": ";
                                            else
                                                if (i == 2)
                                                    p = "\"selfLink\": ";
                                        // Splits the whole file text, not s, so the value comes
                                        // from the first occurrence of the key anywhere in the
                                        // file. If the key is missing, arr[1] throws and the
                                        // method returns 0.
                                        arr = Regex.Split(str, p);
                                        if (arr.Length > 0)
                                        {
                                            s = arr[1];
                                            // arr[1] of the newline split is the line after the
                                            // key's line, so the rest of the key's own line is
                                            // ignored. Example: "title": followed by a line
                                            // "Groceries" yields Groceries. The later split on "\n
                                            // }" cannot cut a single line, so par is that whole
                                            // line.
                                            arr = Regex.Split(s, "\n");
                                            if (arr.Length > 1)
                                            {
                                                s = arr[1];
                                                arr = Regex.Split(s, "\n  }");
                                                if (arr.Length > 0)
                                                {
                                                    string par = arr[0];
                                                    // Quotes are removed only when the line both starts
                                                    // and ends with one, so an unquoted line is kept as
                                                    // is. An empty line makes par[0] throw, sending the
                                                    // call to return 0 after the earlier keys were
                                                    // already assigned.
                                                    if (par[0] == '"' && par[par.Length - 1] == '"')
                                                    {
                                                        par = par.Remove(0, 1);
                                                        par = par.Remove(par.Length - 1, 1);
                                                    }
                                                    if (i == 0)
                                                        title = par;
                                                    else
                                                        if (i == 1)
                                                            id = par;
                                                        else
                                                            if (i == 2)
                                                                icalUID = par;
                                                }
                                            }
                                        }
                                    }
                                    // This layout adds nothing to tasks. The caller gets only the
                                    // three ref values and the result 8.
                                    return 8;
                                }
                                else
                                {
                                    if (arr[0] == "\n    },")
                                    {
                                        // Holds the line after the first "id" key. In this branch
                                        // that line feeds the task's LastUpdate as a seconds
                                        // count, while id itself is cut from the text right after
                                        // the key below.
                                        string lastUpdate = string.Empty;
                                        string p = string.Empty;
                                        // Same next-line extraction as the three-key loop above,
                                        // but for two keys only. Pass 0 writes title and pass 1
                                        // writes lastUpdate.
                                        for (int i = 0; i < 2; i++)
                                        {
                                            if (i == 0)
                                                p = "\"title\": ";
                                            else
                                                if (i == 1)
                                                    p = "\"id\": ";
                                            arr = Regex.Split(str, p);
                                            if (arr.Length > 0)
                                            {
                                                s = arr[1];
                                                arr = Regex.Split(s, "\n");
                                                if (arr.Length > 1)
                                                {
                                                    s = arr[1];
                                                    arr = Regex.Split(s, "\n  }");
                                                    if (arr.Length > 0)
                                                    {
                                                        string par = arr[0];
                                                        if (par[0] == '"' && par[par.Length - 1] == '"')
                                                        {
                                                            par = par.Remove(0, 1);
                                                            par = par.Remove(par.Length - 1, 1);
                                                        }
                                                        if (i == 0)
                                                            title = par;
                                                        else
                                                            if (i == 1)
                                                            {
                                                                lastUpdate = par;
                                                            }
                                                    }
                                                }
                                            }
                                        }
                                        // Takes 8 characters starting 16 characters past the start
                                        // of the "id": " match. These are later read as yyyyMMdd.
                                        // If the file ends too soon after the key, Substring
                                        // throws and the method returns 0 with title already set.
                                        int index = str.IndexOf("\"id\": \"", 0);
                                        if (index != -1)
                                        {
                                            id = str.Substring(index + 16, 8);
                                        }
                                        // Uses the same fixed offset of 16 from the start of the
                                        // selfLink match and the same length of 8. The result goes
                                        // to icalUID and later becomes the task's due date.
                                        index = str.IndexOf("\"selfLink\": \"", 0);
                                        if (index != -1)
                                        {
                                            icalUID = str.Substring(index + 16, 8);
                                        }

                                        // The separator is a newline, eight spaces and an opening
                                        // brace. arr[1] is the text after the first such brace,
                                        // and only this one entry is turned into a task per call;
                                        // later entries in the file are not read.
                                        arr = Regex.Split(str, "\n        {");
                                        if (arr.Length > 0)
                                        {
                                            // Each flag makes its key count once, so only the
                                            // first matching part fills the value. notesRead
                                            // guards notes and E guards the first due value.
                                            bool notesRead = false, D = false, E = false, dueRead = false, I = false, J = false, K = false, L = false;                                          
                                            string lengthText = string.Empty;
                                            string notesKey = string.Empty;
                                            int notesIndex;
                                            string dueDate = string.Empty, Y = string.Empty;
                                            string titleText = string.Empty;
                                            string noteTask = string.Empty;
                                            string dueTask = string.Empty;
                                            string updatedDate = string.Empty;
                                            string updatedTime = string.Empty;
                                            string statusText = string.Empty;
                                            string deletedText = string.Empty;
                                            string DateAndTimeTask = string.Empty;
                                            string dueLine = string.Empty;
                                            // Keep the whole entry text in s, because the notes
                                            // search below looks for its key inside s, not inside
                                            // a single part.
                                            s = arr[1];
                                            // Splits the entry at each newline followed by ten
                                            // spaces, so every part starts at a line of that
                                            // indentation and runs up to the next one. Counting
                                            // starts at 1, which skips the text before the first
                                            // such line.
                                            arr = Regex.Split(s, "\n          ");
                                            int x = 1;
                                            while (x < arr.Length)
                                            {
                                                // Each part gets its own try, so a part that throws
                                                // is skipped and x++ still moves to the next one.
                                                try
                                                {
                                                    // These three flags record whether the character at
                                                    // index 1, 2 or 6 of the part is a digit. A space
                                                    // trims to an empty string and fails TryParse, so it
                                                    // counts as not a digit. A part shorter than 2
                                                    // characters throws at the first Substring and is
                                                    // skipped whole.
                                                    bool noteBoolInt = false;
                                                    bool dueBoolInt = false;
                                                    bool dueTimeBoolInt = false;
                                                    string digitText = arr[x].Substring(1, 1);
                                                    if (int.TryParse(digitText.Trim(), out int n) == true)
                                                        noteBoolInt = true;
                                                    try
                                                    {
                                                        // The check allows a part of exactly 2 characters,
                                                        // for which Substring(2, 1) throws. The empty catch
                                                        // below then leaves dueBoolInt false.
                                                        if (arr[x].Length >= 2)
                                                        {
                                                            digitText = arr[x].Substring(2, 1);
                                                            if (int.TryParse(digitText.Trim(), out n) == true)
                                                                dueBoolInt = true;
                                                        }
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    try
                                                    {
                                                        // Same pattern as above: a part of exactly 6
                                                        // characters throws inside this try and leaves
                                                        // dueTimeBoolInt false.
                                                        if (arr[x].Length >= 6)
                                                        {
                                                            digitText = arr[x].Substring(6, 1);
                                                            if (int.TryParse(digitText.Trim(), out n) == true)
                                                                dueTimeBoolInt = true;
                                                        }
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    // Matches a part that begins with the notes key,
                                                    // skips one whose value is an empty string followed
                                                    // by a comma, and fires only until a note has been
                                                    // read.
                                                    if (arr[x].IndexOf("\"notes\": \"", 0) == 0 && arr[x].IndexOf("\"notes\": \"\",", 0) != 0 && (notesRead == false))
                                                    {
                                                        try
                                                        {
                                                            try
                                                            {
                                                                // The rest of the part after the key is read as a
                                                                // character count. Example: a part "notes": "12
                                                                // gives intLength 12. Text that is not a number
                                                                // leaves intLength at 0.
                                                                lengthText = arr[x].Replace("\"notes\": \"", "");
                                                                int intLength = 0;
                                                                int.TryParse(lengthText, out intLength);
                                                                // Rebuilds the key line followed by a closing quote,
                                                                // colon, space and opening quote, then finds that in
                                                                // s. The note text is taken to begin right after it.
                                                                notesKey = arr[x];
                                                                notesKey += "\": \"";
                                                                notesIndex = s.IndexOf(notesKey, 0);
                                                                if (notesIndex != -1)
                                                                {
                                                                    // Reads 100 more characters than the count when that
                                                                    // is less than s.Length. The escape replacements
                                                                    // below can shorten the text; the quote entity
                                                                    // collapses 12 characters into 1, so the extra room
                                                                    // keeps at least intLength characters after
                                                                    // decoding. A start too near the end makes Substring
                                                                    // throw, and the empty catch leaves noteTask empty
                                                                    // for the fallback.
                                                                    if ((intLength + 100) < s.Length)
                                                                        noteTask = s.Substring(notesIndex + notesKey.Length, (intLength + 100));
                                                                    else
                                                                        noteTask = s.Substring(notesIndex + notesKey.Length, intLength);
                                                                    // Escaped \n and \r pairs become
                                                                    // Environment.NewLine, and the escaped quote entity
                                                                    // becomes a plain quote character.
                                                                    noteTask = noteTask.Replace("\\n", Environment.NewLine);
                                                                    noteTask = noteTask.Replace("\\r", Environment.NewLine);
                                                                    noteTask = noteTask.Replace("\\u0026quot;", "\"");
                                                                    // Cuts the decoded text back to the stated count.
                                                                    // Example: intLength 5 and decoded text "Hello
                                                                    // world" give "Hello".
                                                                    if (noteTask.Length > intLength)
                                                                    {                                                                        
                                                                        noteTask = noteTask.Substring(0, intLength);
                                                                    }

                                                                    notesRead = true;
                                                                }
                                                            }
                                                            catch
                                                            {

                                                            }

                                                            // Fallback when the search in s found nothing or
                                                            // threw. The count is read again and the text is
                                                            // taken from the parts that follow this one.
                                                            if (noteTask.Length <= 0)
                                                            {
                                                                lengthText = arr[x].Replace("\"notes\": \"", "");
                                                                int intLength = 0;
                                                                int.TryParse(lengthText, out intLength);
                                                                // When the next part is longer than the count, its
                                                                // first intLength characters are the note.
                                                                if (intLength < arr[x + 1].Length)
                                                                {
                                                                    noteTask = arr[x + 1].Substring(0, intLength);
                                                                    notesRead = true;
                                                                }
                                                                else
                                                                {
                                                                    // Otherwise parts are appended from x + 1 until the
                                                                    // text reaches the count. The split removed the
                                                                    // newline-and-indent separators, and they are not
                                                                    // put back. Running past the last part throws into
                                                                    // the catch below, which leaves the gathered text in
                                                                    // noteTask and notesRead false.
                                                                    int part;
                                                                    for (part = x + 1; noteTask.Length < intLength; part++)
                                                                        noteTask += arr[part];
                                                                    if (noteTask.Length > intLength)
                                                                    {                                                                        
                                                                        noteTask = noteTask.Substring(0, intLength);
                                                                    }
                                                                    notesRead = true;
                                                                }
                                                                // This path decodes \n and the quote entity but
                                                                // leaves escaped \r pairs as they are.
                                                                noteTask = noteTask.Replace("\\n", Environment.NewLine);
                                                                noteTask = noteTask.Replace("\\u0026quot;", "\"");
                                                            }
                                                        }
                                                        catch
                                                        {

                                                        }
                                                    }
                                                    // Takes the first due part while E is false. The
                                                    // rest of the part is read as a count, and that many
                                                    // characters of the next part become dueTask, which
                                                    // is later stored as PercentComplete. E is set only
                                                    // when the next part is longer than the count.
                                                    // Because this test claims any due part while E is
                                                    // false, the else chain below sees a due part only
                                                    // after E has been set.
                                                    if (arr[x].IndexOf("\"due\": \"", 0) == 0 && (E == false))
                                                    {
                                                        lengthText = arr[x].Replace("\"due\": \"", "");
                                                        int intLength = 0;
                                                        int.TryParse(lengthText, out intLength);
                                                        if (intLength < arr[x + 1].Length)
                                                        {
                                                            dueTask = arr[x + 1].Substring(0, intLength);
                                                            E = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (arr[x].IndexOf("\"title\": \"", 0) == 0 && (noteBoolInt != false) && (D == false))
                                                        {
                                                            lengthText = arr[x].Replace("\"title\": \"", "");
                                                            int intLength = 0;
                                                            int.TryParse(lengthText, out intLength);
                                                            if (intLength < arr[x + 1].Length)
                                                            {
                                                                titleText = arr[x + 1].Substring(0, intLength);
                                                                D = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (arr[x].IndexOf("\"due\": \"", 0) == 0 && (dueBoolInt != false) && (dueRead == false))
                                                            {
                                                                lengthText = arr[x].Replace("\"due\": \"", "");
                                                                int intLength = 0;
                                                                int.TryParse(lengthText, out intLength);
                                                                if (intLength < arr[x + 1].Length)
                                                                {
                                                                    dueDate = arr[x + 1].Substring(0, 8);
                                                                    dueRead = true;
                                                                }
                                                                else
                                                                {
                                                                    dueLine = arr[x + 1];
                                                                    dueDate = arr[x + 2].Substring(0, 8);
                                                                    dueRead = true;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (arr[x].IndexOf("\"completed\": \"", 0) == 0 && (dueBoolInt != false) && (K == false))
                                                                {
                                                                    lengthText = arr[x].Replace("\"completed\": \"", "");
                                                                    int intLength = 0;
                                                                    int.TryParse(lengthText, out intLength);
                                                                    if (intLength < arr[x + 1].Length)
                                                                    {
                                                                        Y = arr[x + 1].Substring(0, 8);
                                                                        K = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        Y = arr[x + 2].Substring(0, 8);
                                                                        K = true;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (arr[x].IndexOf("\"updated\": \"", 0) == 0 && (dueBoolInt != false) && (I == false))
                                                                    {
                                                                        lengthText = arr[x].Replace("\"updated\": \"", "");
                                                                        int intLength = 0;
                                                                        int.TryParse(lengthText, out intLength);
                                                                        if (intLength < arr[x + 1].Length)
                                                                        {
                                                                            updatedDate = arr[x + 1].Substring(0, 8);
                                                                            updatedTime = arr[x + 1].Substring(9, 4);
                                                                            updatedTime += ":00";
                                                                            I = true;
                                                                        }
                                                                        else
                                                                        {
                                                                            updatedDate = arr[x + 2].Substring(0, 8);
                                                                            updatedTime = arr[x + 2].Substring(9, 4);
                                                                            updatedTime += ":00";
                                                                            I = true;
                                                                        }
                                                                        DateAndTimeTask = updatedDate + "T" + updatedTime;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (arr[x].IndexOf("\"status\": \"", 0) == 0 && (noteBoolInt != false) && (J == false))
                                                                        {
                                                                            lengthText = arr[x].Replace("\"status\": \"", "");
                                                                            int intLength = 0;
                                                                            int.TryParse(lengthText, out intLength);
                                                                            if (intLength < arr[x + 1].Length)
                                                                            {
                                                                                statusText = arr[x + 1].Substring(0, intLength);
                                                                                J = true;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (arr[x].IndexOf("\"deleted\": \"", 0) == 0 && (dueTimeBoolInt != false) && (L == false))
                                                                            {
                                                                                lengthText = arr[x].Replace("\"deleted\": \"", "");
                                                                                int intLength = 0;
                                                                                int.TryParse(lengthText, out intLength);
                                                                                if (intLength < arr[x + 1].Length)
                                                                                {
                                                                                    deletedText = arr[x + 1].Substring(0, intLength);
                                                                                    L = true;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                                // Advances whether or not the part matched or threw.
                                                // A part consumed as a value is also examined again
                                                // as a key on the next pass.
                                                x++;
                                            }
                                            // The title found by the next-line search wins.
                                            // titleText is used only when that search left title
                                            // empty.
                                            string taskTitle = title;
                                            if (taskTitle.Length == 0 && titleText.Length > 0)
                                                taskTitle = titleText;
                                            // The start date comes from the 8 characters cut after
                                            // the id key. dueDate replaces it only when id is
                                            // empty.
                                            string datetask = id;
                                            string datetask1 = icalUID;
                                            if (id.Length == 0 && dueDate.Length > 0)
                                                datetask = dueDate;
                                            if (icalUID.Length == 0 && Y.Length > 0)
                                                datetask1 = Y;
                                            // Reformats yyyyMMdd text into an ISO-style date at
                                            // midnight: 8 digits ordered year, month, day become
                                            // yyyy-MM-ddT00:00:00. Fewer than 8 characters makes
                                            // Substring throw, and the method returns 0 with no
                                            // task added.
                                            string startDateTime = datetask.Substring(0, 4);
                                            startDateTime += "-";
                                            startDateTime += datetask.Substring(4, 2);
                                            startDateTime += "-";
                                            startDateTime += datetask.Substring(6, 2);
                                            startDateTime += "T00:00:00";
                                            // Builds the due date the same way from the 8
                                            // characters cut after the selfLink key, or from Y
                                            // when icalUID is empty.
                                            string dueDateTime = datetask1.Substring(0, 4);
                                            dueDateTime += "-";
                                            dueDateTime += datetask1.Substring(4, 2);
                                            dueDateTime += "-";
                                            dueDateTime += datetask1.Substring(6, 2);
                                            dueDateTime += "T00:00:00";
                                            string RDateTime = string.Empty;
                                            try
                                            {
                                                if (I == true)
                                                {
                                                    RDateTime = DateAndTimeTask.Substring(0, 4);
                                                    RDateTime += "-";
                                                    RDateTime += DateAndTimeTask.Substring(4, 2);
                                                    RDateTime += "-";
                                                    RDateTime += DateAndTimeTask.Substring(6, 2);
                                                    RDateTime += "T";
                                                    RDateTime += DateAndTimeTask.Substring(9, 2);
                                                    RDateTime += ":";
                                                    RDateTime += DateAndTimeTask.Substring(11, 2);
                                                    RDateTime += ":";
                                                    RDateTime += DateAndTimeTask.Substring(13, 2);
                                                }
                                            }
                                            catch
                                            {

                                            }
                                            // Convert.ToDateTime parses with the current culture.
                                            // Text that is not a valid date throws into the outer
                                            // catch, so no task is added and the result is 0.
                                            DateTime col1 = Convert.ToDateTime(startDateTime);
                                            DateTime col4 = Convert.ToDateTime(dueDateTime);
                                            MapiTask te1 = null;

                                            try
                                            {
                                                // Both dates are shifted by the local UTC offset at
                                                // the current moment. The offset for the task's own
                                                // dates is not used, so a date on the other side of
                                                // a daylight-saving change gets today's offset.
                                                TimeZone zone = TimeZone.CurrentTimeZone;
                                                TimeSpan span = zone.GetUtcOffset(DateTime.Now);
                                                DateTime col2 = col1.Add(span);
                                                DateTime col6 = col4.Add(span);
                                                // Builds the task with the chosen title, an empty
                                                // body, and the shifted start and due dates.
                                                te1 = new MapiTask(taskTitle, string.Empty, col2, col6);
                                            }
                                            catch
                                            {
                                                
                                            }

                                            if (RDateTime.Length > 0)
                                            {
                                                try
                                                {
                                                    DateTime reminderTime = Convert.ToDateTime(RDateTime);
                                                    te1.ReminderTime = reminderTime;
                                                }
                                                catch
                                                {

                                                }
                                            }

                                            //Last_Update_Time
                                            if (lastUpdate.Length > 0)
                                            {
                                                // Reads lastUpdate as seconds since the Unix epoch,
                                                // with fractions allowed because it is parsed as a
                                                // double. Example: "86400" gives midnight one day
                                                // after the epoch. Text that is not a number throws,
                                                // and the empty catch leaves LastUpdate unset.
                                                try
                                                {
                                                    DateTime dtDateTime = new DateTime(1970, 1, 1);
                                                    double lastUpdateSeconds = Convert.ToDouble(lastUpdate);
                                                    DateTime lastUpdateTime = dtDateTime.AddSeconds(lastUpdateSeconds);
                                                    te1.LastUpdate = lastUpdateTime;
                                                }
                                                catch
                                                {
                                                    
                                                }
                                            }
                                            if (E == true)
                                            {
                                                try
                                                {
                                                    // The first due value is stored as a percentage.
                                                    // Example: "40" becomes 40. Text that is not numeric
                                                    // or lies outside the Int16 range throws, and the
                                                    // empty catch leaves PercentComplete unset.
                                                    te1.PercentComplete = Convert.ToInt16(dueTask);
                                                                                        
                                                }
                                                catch
                                                {

                                                }
                                            }
                                            // The body is set only when some note text was
                                            // gathered, so an entry without notes keeps the empty
                                            // body given to the constructor.
                                            if (noteTask.Length > 0)
                                                te1.Body = noteTask;
                                            if (statusText.Length > 0)
                                            {

                                                if (statusText == "needsAction")
                                                    te1.Status = MapiTaskStatus.NotStarted;
                                                else
                                                    if (statusText == "completed")
                                                    te1.Status = MapiTaskStatus.Complete;
                                                else
                                                    if (statusText == "waiting")
                                                    te1.Status = MapiTaskStatus.WaitingOnOther;
                                                else
                                                    if (statusText == "inProgress")
                                                    te1.Status = MapiTaskStatus.InProgress;
                                                else
                                                    if (statusText == "deferred")
                                                    te1.Status = MapiTaskStatus.Deferred;

                                            }

                                            // Appends to the shared tasks list. The method returns
                                            // 15 right after this, so each successful call adds
                                            // exactly one task.
                                            tasks.Add(te1);
                                        }
                                        else
                                        {
                                            DateTime col1 = Convert.ToDateTime(id);
                                            DateTime col4 = Convert.ToDateTime(icalUID);
                                            MapiTask te = new MapiTask(title, string.Empty, col1, col4);
                                            tasks.Add(te);
                                        }
                                        return 15;
                                    }
                                }
                            }
                        }
                    }

                }

            }
            catch
            {

            }
            // Reached for a missing file, a layout that matches neither branch, or any exception
            // swallowed above.
            return 0;
        }      

        /// <summary>
        /// Returns the integer on the line after the COUNT_KEY marker, or 0 when that is missing or
        /// not an integer. The line after VALUE_KEY goes to listValue and the line after the first
        /// "id" key goes to listId. Each of the three reads has its own try, so a failure in one
        /// leaves its ref value unchanged without stopping the others.
        /// </summary>
        int ParserTaskListFromJson(string fileName, ref string listId, ref string listValue)
        {
            // Stays 0 unless the count line parses, so a missing file or a missing marker also
            // yields 0.
            int count = 0;
            try
            {
                if (File.Exists(fileName) == true)
                {
                    // The whole file is decoded as UTF-8, and all three searches run on that text.
                    byte[] content = File.ReadAllBytes(fileName);
                    string str = Encoding.UTF8.GetString(content);
                    string[] arr;
                    try
                    {
                        // COUNT_KEY contains no regex metacharacters, so it is matched literally.
                        // arr[1] of the newline split is the line after the marker's line, and the
                        // split on "\n  }" leaves that single line whole. Convert.ToInt32 accepts
                        // surrounding spaces, so "  7" gives 7, while "7," throws and leaves count
                        // at 0.
                        arr = Regex.Split(str, "COUNT_KEY");
                        if (arr.Length > 0)
                        {
                            string s = arr[1];
                            arr = Regex.Split(s, "\n");
                            if (arr.Length > 1)
                            {
                                s = arr[1];
                                arr = Regex.Split(s, "\n  }");
                                if (arr.Length > 0)
                                {
                                    count = Convert.ToInt32(arr[0]);
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                    try
                    {
                        // The line after VALUE_KEY is stored as it stands. Quotes, commas and
                        // leading spaces are not removed.
                        arr = Regex.Split(str, "VALUE_KEY");
                        if (arr.Length > 0)
                        {
                            string s = arr[1];
                            arr = Regex.Split(s, "\n");
                            if (arr.Length > 1)
                            {
                                s = arr[1];
                                arr = Regex.Split(s, "\n  }");
                                if (arr.Length > 0)
                                {
                                    listValue = arr[0];
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                    try
                    {
                        // Uses the line after the first "id" key in the file. If the key is
                        // absent, arr[1] throws and listId keeps the caller's value.
                        arr = Regex.Split(str, "\"id\": ");
                        if (arr.Length > 0)
                        {
                            string s = arr[1];
                            arr = Regex.Split(s, "\n");
                            if (arr.Length > 1)
                            {
                                s = arr[1];
                                arr = Regex.Split(s, "\n  }");
                                if (arr.Length > 0)
                                {
                                    string last = string.Empty;
                                    string par = arr[0];
                                    int lastIndex = arr.Length - 1;
                                    if (lastIndex > 1)
                                        last = arr[lastIndex];
                                    else
                                        last = arr[0];
                                    if (par[0] == '"' && last[last.Length - 1] == '"')
                                    {
                                        if (lastIndex == 1)
                                        {
                                            par = par.Remove(0, 1);
                                            par = par.Remove(par.Length - 1, 1);
                                        }
                                        else
                                        {
                                            string joined = string.Empty;
                                            for (int i = 0; i < lastIndex; i++)
                                            {
                                                joined += arr[i];
                                                if (i == 0)
                                                    joined = par.Remove(0, 1);
                                            }
                                            joined = joined.Remove(joined.Length - 1, 1);
                                            par = joined;
                                        }
                                    }
                                    // A single leading slash and a single trailing slash are
                                    // removed before the id is stored. Example: "/abc/" becomes
                                    // "abc" and "abc" stays as it is. An empty line skips the
                                    // assignment.
                                    if (par.Length > 0)
                                    {
                                        if (par[0] == '/')
                                            par = par.Remove(0, 1);
                                        if (par[par.Length - 1] == '/')
                                            par = par.Remove(par.Length - 1, 1);
                                        listId = par;
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }
            catch
            {

            }
            return count;
        }
                                     
        /// <summary>
        /// Appends message as one line to logFile.txt in the temp folder and creates the file on
        /// first use. Every exception is caught and ignored, so a failed write never reaches the
        /// caller and simply drops the line.
        /// </summary>
        void createLogFile(string message)        {
            try
            {
                StreamWriter logFile;
                FileStream fs = null;
                FileInfo logFileInfo;

                // The temp path already ends in a separator, so the result holds a doubled
                // separator of mixed kinds. Windows path handling accepts this.
                string logFilePath = tmpPath + "/logFile.txt";
                logFileInfo = new FileInfo(logFilePath);
                // A missing file is created through FileInfo.Create. An existing one is opened
                // with FileMode.Append, which positions writes at its end so earlier lines are
                // kept.
                if (!logFileInfo.Exists)
                {
                    fs = logFileInfo.Create();
                }
                else
                {
                    fs = new FileStream(logFilePath, FileMode.Append);
                }
                // The writer uses the default UTF-8 encoding. Close flushes the line and closes
                // the underlying FileStream as well, so each call opens and releases the file on
                // its own.
                logFile = new StreamWriter(fs);
                

                logFile.WriteLine(message);
                logFile.Close();
            }
            catch
            {

            }

        }
    }
}
