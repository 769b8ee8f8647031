/*
 * Turns an HTML page, already parsed as an XDocument, into a form post back to the "editstream"
 * path. CreateFrom copies the named input fields of the form whose id is "esf" into the inherited
 * FormData, and AsPostData later sends that data as UTF-8 bytes. If no such form with inputs
 * exists, CreateFrom instead stores the text of the page's first "error_message" list item in
 * ErrorMessage. Callers can tell the two outcomes apart by looking at FormData or ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Http;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    class NicoLiveBroadcastCreateConfirmQueryInfo : NicoMultPartPostAble
    {
        /// <summary>
        /// Private, so instances come only from CreateFrom.
        /// </summary>
        private NicoLiveBroadcastCreateConfirmQueryInfo()
        {
        }
        internal override byte[] AsPostData()
        {
            return Encoding.UTF8.GetBytes(FormData.ToString());
        }

        internal override string AsPath()
        {
            return "editstream";
        }

        internal override string AsQuery()
        {
            return "";
        }

        internal string ErrorMessage
        {
            get;
            private set;
        }


        internal static NicoLiveBroadcastCreateConfirmQueryInfo CreateFrom(XDocument requestDocument)
        {
            var returnValue = new NicoLiveBroadcastCreateConfirmQueryInfo();
            {
                // Only the first form with id "esf" is used, and its input elements are collected
                // at any depth.
                var form = requestDocument.Descendants().Where(node =>
                    {
                        return node.Name == "form" && node.Attribute("id") != null && node.Attribute("id").Value == "esf";
                    });
                if (form.Count() > 0)
                {
                    var formContainer = form.First();
                    var formNodes = formContainer.Descendants().Where(formNode =>
                    {
                        return formNode.Name == "input";
                    });
                    if (formNodes != null && formNodes.Count() > 0)
                    {
                        // Inputs without a name attribute are skipped, as is the one named
                        // "submit_back". Every other named input is sent back as the page had it.
                        var inputNode = formNodes.Where(input =>
                        {
                            return input.Attribute("name") != null && input.Attribute("name").Value != "submit_back";
                        });
                        var body = inputNode.Select(input =>
                        {
                            // An input that has a name but no value attribute is sent with an empty value.
                            return new KeyValuePair<string, string>(input.Attribute("name").Value, (string)input.Attribute("value") ?? "");
                        });
                        returnValue.FormData.AddRange(body);
                        // Returning here skips the error lookup, which runs only when the form or
                        // its inputs were not found.
                        return returnValue;
                    }
                }
            }

            //受取失敗した場合。
            var errorNodes = requestDocument.Descendants("li").Where(errorNode =>
            {
                return (string)errorNode.Attribute("id") == "error_message";
            }).Select(errorNode =>
            {
                return errorNode.Value;
            });
            // With no error item either, this method sets neither FormData nor ErrorMessage.
            if (errorNodes.Count() > 0)
            {
                returnValue.ErrorMessage = errorNodes.First();
            }

            return returnValue;
        }

    }
}
