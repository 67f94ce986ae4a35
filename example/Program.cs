/*
 * Plays the host against ExampleExtension from the command line, or shows the configuration panel
 * when the single argument is --config. Each argument is treated as a branch: the extension is
 * loaded, every branch is printed with its task or "no task", and then one changeset on the first
 * branch is checked in with that branch's task, if it has one.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Codice.Client.Extension;

namespace Example
{
    // Does the host's part: loads the extension, asks the tasks of some branches, logs a
    // checkin; or, with --config, shows the configuration panel in a window.
    class Program
    {
        /// <summary>
        /// Windows Forms needs the single-threaded apartment for the configuration window.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // --config only counts when it is the sole argument; alongside other arguments it is
            // read as a branch name.
            if (args.Length == 1 && args[0] == "--config")
                return ShowConfiguration();

            if (args.Length == 0)
            {
                Console.WriteLine("usage: example BRANCH... | example --config");
                return 1;
            }

            ExampleExtension extension = new ExampleExtension();
            extension.LoadExtension();

            Hashtable titles = extension.GetTasksForBranches(args, "default");
            foreach (string branch in args)
                Console.WriteLine("{0}: {1}", branch,
                    titles[branch] == null ? "no task" : titles[branch]);

            PlasticChangeset cset = new PlasticChangeset();
            cset.Id = 7;
            cset.Branch = args[0];
            cset.Repository = "default";
            cset.Comment = "first change";

            ArrayList linkedTasks = new ArrayList();
            // A branch with no task still gets its changeset checked in, with an empty task list.
            PlasticTask task = extension.GetTaskForBranch(args[0], "default");
            if (task != null)
                linkedTasks.Add(task);

            extension.Checkin(new PlasticChangeset[] { cset }, linkedTasks);
            return 0;
        }

        static int ShowConfiguration()
        {
            ExampleConfiguration configuration = new ExampleConfiguration();

            Form form = new Form();
            form.Text = "Example tracker configuration";
            form.ClientSize = new System.Drawing.Size(480, 210);

            BaseConfigurationPanel panel = configuration.GetConfigurationPanel();
            panel.Dock = DockStyle.Fill;

            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new System.Drawing.Point(300, 176);
            // If saving throws, the message is shown and the form stays open so the values can be
            // corrected.
            ok.Click += delegate
            {
                try
                {
                    configuration.SaveConfiguration();
                    form.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, form.Text);
                }
            };

            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.Location = new System.Drawing.Point(390, 176);
            cancel.Click += delegate { form.Close(); };

            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            // The panel fills the whole client area; adding the buttons first keeps them in front
            // of it in z-order.
            form.Controls.Add(panel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;

            // Blocks until the form closes, and 0 is returned whether the form was saved or
            // cancelled.
            Application.Run(form);
            return 0;
        }
    }
}
