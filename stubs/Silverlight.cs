// Stand-in for the Silverlight plug-in and runtime: only what src/ calls, and the plug-in's start (Main).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Windows.Controls;
using SilverlightApplication1;
using Telerik.Windows.Controls.Charting;

namespace System.Windows
{
    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        /// <summary>
        /// Only the element tree and x:Name are read from the XAML here: attributes are not applied
        /// and property elements are skipped, whereas Silverlight's loader sets them.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            using (Stream stream = typeof(Application).Assembly.GetManifestResourceStream(resourceLocator.OriginalString.Split("component/")[1]))
            {
                Application.Build(component, XElement.Load(stream), component);
            }
        }

        static void Build(object component, XElement element, object target)
        {
            foreach (XElement child in element.Elements())
            {
                if (child.Name.LocalName.Contains('.'))
                {
                    continue;
                }
                string space = child.Name.NamespaceName.StartsWith("clr-namespace:") ? child.Name.NamespaceName.Substring(14).Split(';')[0] : "System.Windows.Controls";
                UIElement value = (UIElement)Activator.CreateInstance(typeof(Application).Assembly.GetType(space + "." + child.Name.LocalName, true));
                XAttribute name = child.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml"));
                if (name != null)
                {
                    component.GetType().GetField(name.Value, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
                }
                Application.Build(component, child, value);
                // Only Grid and UserControl can hold children here; in Silverlight other panels
                // and content controls can as well.
                if (target is Grid grid)
                {
                    grid.Children.Add(value);
                }
                else
                {
                    ((UserControl)target).Content = value;
                }
            }
        }

        // Startup and a layout pass, then a click and a layout pass for each line of input, and Exit.
        internal void Run(TextReader input, Action<string> click, Action laidOut)
        {
            this.Step(() => this.Startup?.Invoke(this, new StartupEventArgs()));
            this.Step(() => this.RootVisual.UpdateLayout());
            laidOut();
            for (string line; (line = input.ReadLine()) != null;)
            {
                this.Step(() => click(line));
                this.Step(() => this.RootVisual.UpdateLayout());
                laidOut();
            }
            this.Step(() => this.Exit?.Invoke(this, EventArgs.Empty));
        }

        void Step(Action step)
        {
            try
            {
                step();
            }
            catch (Exception exception)
            {
                ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                this.UnhandledException?.Invoke(this, args);
                if (!args.Handled)
                {
                    throw;
                }
            }
            while (Deployment.Current.Dispatcher.Queue.TryDequeue(out Action queued))
            {
                this.Step(queued);
            }
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class UIElement
    {
        public event EventHandler LayoutUpdated;

        public virtual void UpdateLayout()
        {
            this.LayoutUpdated?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class Dispatcher
    {
        internal readonly Queue<Action> Queue = new Queue<Action>();

        /// <summary>
        /// Returns nothing and runs the action only when the current Step ends, unlike Silverlight,
        /// where BeginInvoke returns a DispatcherOperation and the UI thread runs it later.
        /// </summary>
        public void BeginInvoke(Action action)
        {
            this.Queue.Enqueue(action);
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : UIElement
    {
        public UIElement Content { get; set; }

        public override void UpdateLayout()
        {
            base.UpdateLayout();
            this.Content?.UpdateLayout();
        }
    }

    public class Grid : UIElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();

        public override void UpdateLayout()
        {
            base.UpdateLayout();
            this.Children.ForEach(child => child.UpdateLayout());
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    // What the page's scripts throw shows on standard error, as in a browser's console.
    public class HtmlWindow
    {
        readonly Jint.Engine engine = new Jint.Engine();

        public object Eval(string code)
        {
            try
            {
                return this.engine.Evaluate(code).ToObject();
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("Uncaught " + exception.Message);
                throw;
            }
        }
    }
}

namespace System.Windows.Ink
{
}

namespace System.Windows.Media.Animation
{
}

// The plug-in's start: each line of input is the index of the chart's point that the user clicks.
public static class Plugin
{
    public static void Main()
    {
        Plugin.Run(new App(), Console.In, Console.Out);
    }

    internal static void Run(App app, TextReader input, TextWriter output)
    {
        app.Run(input, line =>
        {
            if (int.TryParse(line, out int index))
            {
                Plugin.Chart(app).Click(index);
            }
        }, () =>
        {
            List<DataPoint> points = Plugin.Chart(app).DataPoints;
            for (int i = 0; i < points.Count; i++)
            {
                output.WriteLine(i + string.Concat(points[i].Values.Select(value => " " + value.Key + "=" + value.Value)) + (points[i].IsSelected ? " selected" : ""));
            }
            output.WriteLine();
        });
    }

    static ChartArea Chart(App app)
    {
        return ((MainPage)app.RootVisual).RadChart1.DefaultView.ChartArea;
    }
}
