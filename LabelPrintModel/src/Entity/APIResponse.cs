/*
 * Holds the fields of one label response as mutable properties; T is limited to reference types
 * and gives the element type of the ResultSet sequence.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LabelPrint.Model.Entity
{
    public class APIResponse<T> : IAPIResponse<T> where T : class
    {
        public string Client { get; set; }

        public string Product { get; set; }

        public string Title { get; set; }

        public DateTime? Date { get; set; }

        public string Barcode { get; set; }

        public IEnumerable<T> ResultSet { get; set; }

        public string QueueID { get; set; }

        public string TemplateName { get; set; }

        /// <summary>
        /// Printed defaults to an empty string rather than null, while every other property starts
        /// unset.
        /// </summary>
        public string Printed { get; set; } = string.Empty;

        public string SubTitle { get; set; }

        public string ProjectNumber { get; set; }

        public string Depot { get; set; }

        public string LabelNotes { get; set; }

        public string VideoStandard { get; set; }

        public string Printer { get; set; }

        /// <summary>
        /// Builds a short summary line: for example, QueueID 42, Title Box and TemplateName A4 give
        /// "ID: 42, Title: Box, Template: A4"; any null part becomes empty text.
        /// </summary>
        public override string ToString()
        {
            return "ID: " + QueueID + ", Title: " + Title + ", Template: " + TemplateName;
        }
    }
}
