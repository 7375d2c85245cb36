/*
 * Writes a terminate result to the response file as raw UTF-16 XML, wrapping the given result text
 * in an Exercise element tagged with the current exercise number.
 */
using System;
using System.Text;
using System.Xml;

using lorlavan.src.Engine;
using lorlavan.src;

namespace lorlavan.src.XmlComm
{
    class CTerminateAction : IActionSender
    {
        protected string mResult;

        internal CTerminateAction(string result) {
            mResult = result;

        }

        public void Send()
        {
            XmlTextWriter resultXml = new XmlTextWriter(CommunicationProtokol.Get().GetResponseFile().FullName, Encoding.Unicode);

            // mResult is inserted unescaped. Exercise 5 gives Exercise="5 ", including the
            // trailing space.
            String reply = "<Result><Exercise";
            reply += " Exercise=\"" + LorlaVan.mCurrentExercise + " \" >";
            reply += mResult;
            reply += "</Exercise></Result>";

            resultXml.WriteRaw(reply);
            resultXml.Close();
        }
    }
}
