// Stand-in for the Silverlight 5 plug-in runtime, with a XAML reader and the host that starts App.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace System.Windows
{
    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public UIElement RootVisual { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            // Looks the XAML up by the URI's file name alone among the manifest resources, while
            // Silverlight resolves the full component path.
            Fill(component, component, XElement.Load(component.GetType().Assembly.GetManifestResourceStream(Path.GetFileName(resourceLocator.OriginalString))));
        }

        // The host: does the plug-in's part, then takes the user's actions; an unhandled error ends it.
        internal static void Main()
        {
            Application app = (Application)Activator.CreateInstance(typeof(Application).Assembly.GetTypes().First(t => t.IsSubclassOf(typeof(Application))));
            app.Run(() => app.Startup?.Invoke(app, new StartupEventArgs()));
            UIElement page = app.RootVisual;
            page.Descendants().Prepend(page).OfType<FrameworkElement>().ToList().ForEach(element => app.Run(element.OnLoaded));
            page.Print("");
            for (string line; (line = Console.ReadLine()) != null;)
            {
                Action action = Act(page, line);
                if (action == null)
                {
                    Console.WriteLine("takes: click <button text> | tile <header> <Maximized|Restored|Minimized>");
                    continue;
                }
                app.Run(action);
                page.Print("");
            }
            app.Run(() => app.Exit?.Invoke(app, EventArgs.Empty));
        }

        static Action Act(UIElement page, string line)
        {
            foreach (UIElement element in page.Descendants())
            {
                if (element is Button button && line == $"click {button.Content}")
                {
                    return button.OnClick;
                }
                foreach (TileViewItemState state in Enum.GetValues<TileViewItemState>())
                {
                    if (element is RadTileViewItem tile && line == $"tile {tile.Header} {state}")
                    {
                        return () => tile.TileState = state;
                    }
                }
            }
            return null;
        }

        // A piece of work, then what it queued, each under UnhandledException.
        void Run(Action work)
        {
            for (Action next = work; next != null; Deployment.Current.Dispatcher.Queue.TryDequeue(out next))
            {
                try
                {
                    next();
                }
                catch (Exception ex)
                {
                    ApplicationUnhandledExceptionEventArgs e = new() { ExceptionObject = ex };
                    UnhandledException?.Invoke(this, e);
                    if (!e.Handled)
                    {
                        throw;
                    }
                }
            }
        }

        static Type TypeOf(XName name) => typeof(Application).Assembly.GetType((name.NamespaceName.Contains("telerik") ? "Telerik" : "System") + ".Windows.Controls." + name.LocalName);

        static object Value(Type type, string text) => type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type);

        static void Fill(object component, object target, XElement element)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.LocalName != "Class"))
            {
                string[] name = attribute.Name.LocalName.Split('.');
                if (name[0] == "Name")
                {
                    component.GetType().GetField(attribute.Value, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, target);
                }
                else if (name.Length == 2)
                {
                    MethodInfo setter = TypeOf(attribute.Name.Namespace + name[0]).GetMethod("Set" + name[1]);
                    setter.Invoke(null, [target, Value(setter.GetParameters()[1].ParameterType, attribute.Value)]);
                }
                else if (type.GetEvent(name[0]) is EventInfo handler)
                {
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                }
                else
                {
                    PropertyInfo property = type.GetProperty(name[0]);
                    property.SetValue(target, Value(property.PropertyType, attribute.Value));
                }
            }
            foreach (XElement child in element.Elements())
            {
                string[] name = child.Name.LocalName.Split('.');
                foreach (XElement item in name.Length == 2 ? child.Elements() : [child])
                {
                    object created = Activator.CreateInstance(TypeOf(item.Name));
                    Fill(component, created, item);
                    (created as UIElement)?.Parent = target;
                    PropertyInfo property = name.Length == 2 ? type.GetProperty(name[1]) : type.GetProperty("Children") ?? type.GetProperty("Items") ?? type.GetProperty("Content");
                    if (property.GetValue(target) is IList list)
                    {
                        list.Add(created);
                    }
                    else
                    {
                        property.SetValue(target, created);
                    }
                }
            }
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new();
        public Threading.Dispatcher Dispatcher { get; } = new();
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public class UIElement
    {
        /// <summary>
        /// A settable field here; in Silverlight, FrameworkElement.Parent is a read-only property
        /// the framework sets.
        /// </summary>
        internal object Parent;
        internal virtual string Text => GetType().Name;
        internal virtual IEnumerable<object> Kids => [];

        internal static string Quote(object content) => content is string text ? $" \"{text}\"" : "";

        // Nearest first.
        internal IEnumerable<UIElement> Descendants()
        {
            Queue<UIElement> queue = new(Kids.OfType<UIElement>());
            while (queue.TryDequeue(out UIElement element))
            {
                yield return element;
                element.Kids.OfType<UIElement>().ToList().ForEach(queue.Enqueue);
            }
        }

        internal void Print(string indent)
        {
            Console.WriteLine(indent + Text);
            Kids.OfType<UIElement>().ToList().ForEach(child => child.Print(indent + "  "));
        }
    }

    public class FrameworkElement : UIElement
    {
        public event EventHandler<RoutedEventArgs> Loaded;

        internal void OnLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        internal readonly Queue<Action> Queue = new();

        public void BeginInvoke(Action action) => Queue.Enqueue(action);
    }
}

namespace System.Windows.Controls
{
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
        internal virtual object Shown => Content;
        internal override string Text => base.Text + Quote(Shown);
        internal override IEnumerable<object> Kids => [Shown];
    }

    public class HeaderedContentControl : ContentControl
    {
        public object Header { get; set; }
    }

    public class UserControl : ContentControl
    {
    }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class ItemsControl : FrameworkElement
    {
        public List<object> Items { get; } = [];
        internal override IEnumerable<object> Kids => Items;
    }

    public class Grid : FrameworkElement
    {
        static readonly Dictionary<UIElement, int> rows = [];
        public List<UIElement> Children { get; } = [];
        public List<RowDefinition> RowDefinitions { get; } = [];
        public string Background { get; set; }
        internal override IEnumerable<object> Kids => Children;

        /// <summary>
        /// Only records the row, which plays no part in layout or printing, unlike Silverlight's
        /// Grid.
        /// </summary>
        public static void SetRow(UIElement element, int value) => rows[element] = value;
    }

    public class RowDefinition
    {
        public string Height { get; set; }
    }

    public class Image : FrameworkElement
    {
        public Media.ImageSource Source { get; set; }
        internal override string Text => base.Text + " " + Source.Uri + (File.Exists(AppContext.BaseDirectory + Source.Uri) ? "" : " (not found)");
    }
}

namespace System.Windows.Media
{
    public class ImageSource
    {
        internal string Uri;
    }

    public class ImageSourceConverter
    {
        public object ConvertFromString(string text) => new ImageSource { Uri = text };
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new();
    }

    public class HtmlWindow
    {
        public object Eval(string code)
        {
            // Only prints the script and returns null; Silverlight's HtmlWindow.Eval runs it in
            // the page's script engine and returns its result.
            Console.WriteLine("page script: " + code);
            return null;
        }
    }
}
