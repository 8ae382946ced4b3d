using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DalveLia.Tests
{
    /// <summary>
    /// Reaches MainWindow's private members, writes small Takeout-style mbox files and runs a worker
    /// the way the start button's dispatcher does, closing the dialogs it leaves open.
    /// </summary>
    static class TestSupport
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Set(object target, string name, object value)
        {
            FieldInfo field = typeof(MainWindow).GetField(name, Any);
            if (field != null)
                field.SetValue(target, value);
            else
                typeof(MainWindow).GetProperty(name, Any).SetValue(target, value);
        }

        public static T Get<T>(object target, string name)
        {
            FieldInfo field = typeof(MainWindow).GetField(name, Any);
            return (T)(field != null ? field.GetValue(target) : typeof(MainWindow).GetProperty(name, Any).GetValue(target));
        }

        public static object Call(object target, string name, params object[] args)
        {
            foreach (MethodInfo method in typeof(MainWindow).GetMethods(Any))
                if (method.Name == name && method.GetParameters().Length == args.Length)
                    return method.Invoke(target, args);
            throw new MissingMethodException(name);
        }

        public static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "dalvelia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Writes an mbox file; each message is (labels, subject, body).</summary>
        public static string WriteMbox(string path, params string[][] messages)
        {
            var text = new StringBuilder();
            int n = 0;
            foreach (string[] m in messages)
            {
                n++;
                text.Append("From 1234567890" + n + "@xxx Mon Jan 0" + n + " 10:00:00 +0000 2024\n");
                text.Append("X-GM-THRID: 100" + n + "\n");
                text.Append("X-Gmail-Labels: " + m[0] + "\n");
                text.Append("From: Ann Sender <ann@example.com>\n");
                text.Append("To: Bob Reader <bob@example.com>\n");
                text.Append("Subject: " + m[1] + "\n");
                text.Append("Date: Mon, 0" + n + " Jan 2024 10:00:00 +0000\n");
                text.Append("Message-ID: <msg" + n + "@example.com>\n");
                text.Append("MIME-Version: 1.0\n");
                text.Append("Content-Type: text/plain; charset=utf-8\n\n");
                text.Append(m[2] + "\n\n");
            }
            File.WriteAllText(path, text.ToString());
            return path;
        }

        /// <summary>
        /// A window with one source mbox in the lists that the export workers read, as
        /// HandleStartClick leaves them, and checked in the tree (ApplyExportMode's
        /// ListSelectedPath); the output path goes into folderNameTextBox.
        /// </summary>
        public static MainWindow WindowFor(int exportMode, string mboxFile, string sourceDir, string output)
        {
            var window = new MainWindow();
            Set(window, "exportMode", exportMode);
            Set(window, "srcMboxFiles", new ArrayList { mboxFile });
            Set(window, "srcMboxSourceDirPath", new ArrayList { sourceDir });
            Set(window, "strSourceDirectory", sourceDir);
            Set(window, "ListSelectedPath", new List<string> { mboxFile });
            Get<TextBox>(window, "folderNameTextBox").Text = output;
            return window;
        }

        /// <summary>
        /// Runs a worker on its own thread, as the dispatcher does, and closes every dialog it opens
        /// (its closing messages read hidden strings), until the worker returns; gives the message
        /// boxes' texts.
        /// </summary>
        public static List<string> RunWorker(MainWindow window, string worker, params object[] args)
        {
            var texts = new List<string>();
            var seen = new HashSet<Form>();
            Exception failure = null;
            var thread = new Thread(() => { try { Call(window, worker, args); } catch (Exception ex) { failure = ex; } });
            thread.Start();
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!thread.Join(200))
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form != window)
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", Any);
                        if (text != null && seen.Add(form))
                            texts.Add((string)text.GetValue(form));
                        try { form.BeginInvoke((Action)form.Close); } catch { }
                    }
                if (DateTime.Now > end)
                {
                    thread.Abort();
                    throw new TimeoutException(worker);
                }
            }
            if (failure != null)
                throw failure;
            return texts;
        }
    }
}
