/*
 * Reads count exercises, each from the first element named by ANCHOR_NAME with its index from 1 to
 * count. Each exercise is created through CExercise.CreateObject for the element's type and added
 * in that order.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace lorlavan.src.XmlComm {
    internal class CExercises : ObservableCollection<CExercise>, IXmlResponse {

        public void LoadFromElement(XmlElement element) {
            int count = int.Parse(element.GetAttribute("count"), NumberStyles.Any, CultureInfo.InvariantCulture);

            for (int i = 1; i <= count; i++) {
                string anchorName = string.Format(CNames.ANCHOR_NAME, i);
                XmlElement child = (XmlElement)element.GetElementsByTagName(anchorName)[0];

                CExercise exer = CExercise.CreateObject(CXmlLoader.ElementType(child));
                exer.LoadFromElement(child);

                this.Add(exer);
            }
        }
    }
}
