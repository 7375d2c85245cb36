/*
 * Shows the typing records. The window fills the primary screen with a background image and its
 * labels get resource texts. Clicking a category label sends a records request for that category
 * to the server. When the request succeeds, the records are read from a local records.xml, written
 * as an HTML table to records.html and shown in a modal browser window.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Dialogs
{
    /// <summary>
    /// Interaction logic for CRecordsWindow.xaml
    /// </summary>
    public partial class CRecordsWindow
    {
        public CRecordsWindow()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            SetTexts();
        }
        private void SetTexts()
        {
            labelRecords.Content = CStrResources.GetString(@"str002001");

            labelCategory1.Content = CStrResources.GetString(@"str002002");
            labelCategory2.Content = CStrResources.GetString(@"str002003");
            labelCategory3.Content = CStrResources.GetString(@"str002004");
            labelCategory4.Content = CStrResources.GetString(@"str002005");
            labelSpeed.Content = CStrResources.GetString(@"str002031");            
        }

        private void labelCategory_MouseEnter(object sender, MouseEventArgs e)
        {
            var label = (Label)sender;
            label.Foreground = CSystemUtils.ConvertHexaColor(CGlobDefs.RECORDS_BUTTON_FOREGROUND);            
        }
        private void labelCategory_MouseLeave(object sender, MouseEventArgs e)
        {
            var label = (Label)sender;
            label.Foreground = CSystemUtils.ConvertHexaColor(CGlobDefs.RECORDS_BUTTON_BACKGROUND);
        }
        private void labelCategory_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            var label = (Label)sender;

            switch (label.Content as string)
            {
                // The label text itself is matched, so these cases fire only when the resource
                // texts from SetTexts equal these strings exactly. Any other text, the speed label
                // included, falls to the speed category.
                case @"VIC NEOPRAVNÉHO PSANÍ NEŽ 10 PISMEN ZA MINUTU":
                    ShowRecords(CJmena.CATEGORY_PERCENT);
                    break;
                case @"VIC NEOPRAVNÉHO PSANÍ NEŽ 20 PISMEN ZA MINUTU":
                    ShowRecords(CJmena.CATEGORY_PERCENT20);
                    break;
                case @"VIC NEOPRAVNÉHO PSANÍ NEŽ 30 PISMEN ZA MINUTU":
                    ShowRecords(CJmena.CATEGORY_PERCENT30);
                    break;
                case @"VIC NEOPRAVNÉHO PSANÍ NEŽ 40 PISMEN ZA MINUTU":
                    ShowRecords(CJmena.CATEGORY_PERCENT40);
                    break;
                default: // Rychlost
                    ShowRecords(CJmena.CATEGORY_SPEED);
                    break;

            }
        }

        private void ShowRecords(int category)
        {
            // CheckOut returns only a status; the records themselves come from the local file
            // below.
            if (CreateRequest(category))
            {
                // A missing file gives null. Deserialize then returns a null element, and
                // PrepareHtmlRecord shows nothing.
                string response = GetTestResponse();

                var rootElement = CXmlUtils.Deserialize<XmlElement>(response);

                PrepareHtmlRecord(rootElement);
            }            
        }
        private string GetTestResponse()
        {
            string result = null;

            if (File.Exists(CDirectories.FILES + @"records.xml"))
            {
                result = File.ReadAllText(CDirectories.FILES + @"records.xml");
            }

            return result;
        }

        /// <summary>
        /// The records are the Param children of the answer (name, value), best first; they are
        /// written as an HTML table and shown in the browser window. Without an answer nothing is
        /// shown.
        /// </summary>
        private bool PrepareHtmlRecord(XmlElement rootElement)
        {            
            if (rootElement == null)
            {
                return false;
            }

            // Every text placed in the page is HTML-encoded, including the heading taken from the
            // records label.
            var html = new StringBuilder(@"<html><head><meta charset=""utf-8""></head><body><h1>" + WebUtility.HtmlEncode(labelRecords.Content as string) + "</h1><table>");

            foreach (XmlElement param in rootElement.GetElementsByTagName("Param"))
            {
                html.Append("<tr><td>" + WebUtility.HtmlEncode(param.GetAttribute("name")) + "</td><td>" + WebUtility.HtmlEncode(param.InnerText) + "</td></tr>");
            }
            html.Append("</table></body></html>");

            // The file is overwritten on each call.
            string file = CDirectories.FILES + @"records.html";
            File.WriteAllText(file, html.ToString());
            new CBrowserWindow(file) { Owner = this }.ShowDialog();

            return true;
        }
        private bool CreateRequest(int category)
        {
            // The category is sent as decimal text in the ATTR_CATEGORY attribute of a records
            // request message.
            CMessage message = CJmena.GetJmenoByEnum(Enums.ACTION_TYPE.ACT_REQUEST_RECORDS.ToString(), CJmena.ATTR_CATEGORY, category.ToString());

            string xmlMessage = CXmlUtils.Serialize<CMessage>(message);   // serializace objektu do xml

            Enums.ERROR_CODE result = CNorrolorCommUtils.CheckOut(xmlMessage);

            // Only ERR_OK counts as success; any other code makes ShowRecords do nothing.
            return result == Enums.ERROR_CODE.ERR_OK;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Width = System.Windows.SystemParameters.PrimaryScreenWidth;
            this.Height = System.Windows.SystemParameters.PrimaryScreenHeight - 46;            

            BitmapImage bitmap = CSystemUtils.CheckBitmapLoadTip("Images/2001_pozadi.jpg");

            // Without the image, the background stays as it was.
            if (bitmap != null)
            {
                this.Background = new ImageBrush(bitmap);
            }
        }
    }
}
