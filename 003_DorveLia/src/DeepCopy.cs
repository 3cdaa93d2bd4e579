using System.Windows;
using System.Windows.Markup;
using System.IO;
using System.Xml;

namespace DorveLia
{
    /// <summary>
    /// A utility method for making  copies of UI elements, and  
    /// everything inside of them.
    /// </summary>
    public static class   DeepCopy
    {
        //Get a copy of a UI element, and everything 
        // inside of it.
        public static UIElement  DeepCopyUI(UIElement element)
        {
            //Get a XAML version of it.
            string elementXaml
                = System.Windows.Markup.XamlWriter.Save(element);

            //Make a string reader with that XAML.
            StringReader stringReader = new StringReader(elementXaml);

            //Read it to a XmlTextReader.
            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            // DTDs are refused and no resolver is set, so loading the XAML never fetches external
            // entities.
            xmlReader.DtdProcessing = DtdProcessing.Prohibit;
            xmlReader.XmlResolver = null;

            //Load it into a new UI element. 
            // Returned result here is a copy of the
            // passed-in element.
            UIElement returnedUiEl =
                (UIElement)XamlReader.Load(xmlReader);

            // The copy is a new, separate tree; event handlers and bindings that XamlWriter does
            // not serialize are not carried over.
            return returnedUiEl; 
        }
    }
}
