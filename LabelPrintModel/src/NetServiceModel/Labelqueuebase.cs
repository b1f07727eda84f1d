/*
 * Implements ILabelQueue as a plain record in which every member starts unset; its only behaviour
 * is the ToString summary.
 */
using Newtonsoft.Json;
using System;

namespace LabelPrint.Model.NetServiceModel
{
    public class Labelqueuebase: ILabelQueue
    {
        public string labelqueueID { get; set; }
        public string texttoprint { get; set; }
        public string cuserID { get; set; }
        public DateTime? cdate { get; set; }
        public string printer { get; set; }
        public string printed { get; set; }
        public string barcode { get; set; }
        public string copytype { get; set; }
        public string productname { get; set; }
        public string title { get; set; }
        public string companyname { get; set; }
        public string projectnumber { get; set; }
        public string labelnotes { get; set; }
        public string videostandard { get; set; }
        public string subtitle { get; set; }
        /// <summary>
        /// labeltype is the value that ToString shows as Template.
        /// </summary>
        public string labeltype { get; set; }
        public string depot { get; set; }
        public string cuser { get; set; }
        public DateTime? mdate { get; set; }
        public string muser { get; set; }
        public string muserID { get; set; }
        public string despatchID { get; set; }
        /// <summary>
        /// Concatenates id, title and label type: for example, labelqueueID 7, title Box and
        /// labeltype A4 give "QueueID: 7, Title: Box, Template: A4"; a null part becomes empty
        /// text.
        /// </summary>
        public override string ToString()
        {
            return "QueueID: " + labelqueueID + ", Title: " + title + ", Template: " + labeltype; 
        }
    }
}
