/*
 * Page is a Silverlight control that registers itself for page script under the name "Page", shows
 * the init parameters it was given, and hooks the click of an HTML button in the host page. That
 * HTML button and the Silverlight counter button both increment one shared counter through
 * TickAndCheckCounter, which raises the scriptable CounterTicked event with the count and a
 * timestamp. The other handlers call functions on the window's "jsDotNetInstance" script object
 * and convert the returned JavaScript values into .NET types. They also write the text box value
 * into the document title, a div's top style and a span's inner HTML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.Windows.Controls.Primitives;

namespace JavaScriptDotNet
{
    public delegate void CounterTickedHandler(object sender, CounterTickedEventArgs e);

    public partial class Page : UserControl
    {
        /// <summary>
        /// Holds the HTML button's first label, so each click shows that label plus the count, e.g.
        /// "Click (1)" and then "Click (2)" rather than "Click (1) (2)".
        /// </summary>
        private string _originalButtonValue = null;
        /// <summary>
        /// Shared by the HTML and Silverlight buttons, so clicks on either one add to the same
        /// total.
        /// </summary>
        private int _counter = 0;

        /// <summary>
        /// Marked scriptable so page script can attach a handler to this event through the
        /// registered "Page" object.
        /// </summary>
        [ScriptableMember]
        public event CounterTickedHandler CounterTicked;
        public void OnCounterTicked(CounterTickedEventArgs e)
        {
            if (CounterTicked != null)
            {
                CounterTicked(this, e);
            }
        }

        public Page(int initParam1, string initParam2)
        {
            InitializeComponent();
            // Registering here, in the constructor, makes the instance reachable from script
            // before any event can fire.
            HtmlPage.RegisterScriptableObject("Page", this);
            HtmlPage.Window.Alert("Retrieved init params:" + Environment.NewLine + 
                "initParam1 = " + initParam1 + Environment.NewLine + 
                "initParam2 = " + initParam2 );
            var doc = HtmlPage.Document;
            var htmlButton = doc.GetElementById("htmlButton"); // Make sure you have a html button and set the ID (no runat=server or stuff like this is needed!)
            htmlButton.AttachEvent("onclick", HtmlButton_Click); // You can react on all events that the HTML object supports (f.e. onmouseover)
        }

        private void HtmlButton_Click(object sender, HtmlEventArgs e)
        {
            TickAndCheckCounter();

            // Change the DOM element through scriptability
            var button = e.Source as HtmlElement;
            if (button != null)
            {
                if (_originalButtonValue == null)
                {
                    _originalButtonValue = button.GetAttribute("value");
                }
                button.SetAttribute("value", _originalButtonValue + " (" + _counter + ")");
            }
        }

        private void CounterButton_Click(object sender, RoutedEventArgs e)
        {
            TickAndCheckCounter();
        }

        private void TickAndCheckCounter()
        {
            // With counts 1 to 4 nothing fires; counts 5 and 10 each raise CounterTicked.
            _counter++;

            // Fire event if counter is dividable by 5
            if (_counter % 5 == 0)
            {
                CounterTickedEventArgs args = new CounterTickedEventArgs();
                args.CounterValue = _counter;
                // The time is wrapped in MyDate so that script turning it into a string gets the
                // RFC1123 text from ToString.
                MyDate timestamp = new MyDate();
                timestamp.When = DateTime.Now;
                args.CustomTimestamp = timestamp;
                OnCounterTicked(args);
            }
        }

        private void SaySomethingButton_Click(object sender, RoutedEventArgs e)
        {
            ScriptObject jsDotNetInstance = HtmlPage.Window.GetProperty("jsDotNetInstance") as ScriptObject;
            // Passes two strings and the current time as arguments to the script function
            // saySomething.
            jsDotNetInstance.Invoke("saySomething", "Hello", "World", DateTime.Now);
        }

        private void SetTitleButton_Click(object sender, RoutedEventArgs e)
        {
            HtmlPage.Document.SetProperty("title", ValueTextBox.Text);
        }

        private void SetTopButton_Click(object sender, RoutedEventArgs e)
        {
            HtmlElement testDiv = HtmlPage.Document.GetElementById("TestDiv");
            // The text is passed unchanged as the CSS top value, so it needs a unit such as
            // "100px".
            testDiv.SetStyleAttribute("top", ValueTextBox.Text);

            HtmlElement testSpan = HtmlPage.Document.GetElementById("TestSpan");
            testSpan.SetAttribute("innerHTML", "<span style='font-style: bold'>" + ValueTextBox.Text + "</span>");
        }

        private void SimpleTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ScriptObject jsDotNetInstance = HtmlPage.Window.GetProperty("jsDotNetInstance") as ScriptObject;
            // JavaScript numbers arrive as double, so the value is unboxed as double and then
            // truncated to int, e.g. 3.7 becomes 3.
            int aNumber = (int) (double) jsDotNetInstance.Invoke("getMeANumber", null);
            string aString = (string) jsDotNetInstance.Invoke("getMeAString", null);
            bool aBoolean = (bool)jsDotNetInstance.Invoke("getMeABoolean", null);
            SimpleTextBlock.Text = aNumber + " - " + aString + " - " + aBoolean;
        }

        private void ObjectTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ScriptObject jsDotNetInstance = HtmlPage.Window.GetProperty("jsDotNetInstance") as ScriptObject;
            ScriptObject anObject = jsDotNetInstance.Invoke("getMeAnObject", null) as ScriptObject;
            // Property2 is a JavaScript number, so it is unboxed as double before the cast to int.
            ObjectTextBlock.Text = (string)anObject.GetProperty("Property1")
                + " - " + (int)(double)anObject.GetProperty("Property2");
        }

        private void ArrayTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ScriptObject jsDotNetInstance = HtmlPage.Window.GetProperty("jsDotNetInstance") as ScriptObject;
            ScriptObject anObject = jsDotNetInstance.Invoke("getMeAnArray", null) as ScriptObject;
            // The array's length comes back as a double and bounds the loop over its indexed
            // elements.
            int length = (int) (double) anObject.GetProperty("length");
            // Cleared first so that repeated clicks do not append the array again.
            ArrayTextBlock.Text = "";
            for (int i = 0; i < length; i++)
            {
                ArrayTextBlock.Text += anObject.GetProperty(i);
            }
        }
    }

    /// <summary>
    /// The setters are internal, so script can read these values but only this assembly can set
    /// them.
    /// </summary>
    public class CounterTickedEventArgs : EventArgs
    {
        [ScriptableMember]
        public int CounterValue { get; internal set; }

        [ScriptableMember]
        public MyDate CustomTimestamp { get; internal set; }
    }

    public class MyDate
    {
        [ScriptableMember]
        public DateTime When { get; internal set; }

        public override string ToString()
        {
            // The "R" format gives an RFC1123 string such as "Tue, 01 Jan 2008 12:00:00 GMT"
            // without converting the time, so the local time is converted to UTC first.
            return When.ToUniversalTime().ToString("R");
        }
    }
}
