/*
 * Declares one label queue row with lowercase member names: print text, printer, printed status,
 * barcode, product and company details, label type, depot, and creator and modifier ids, names and
 * dates.
 */
using System;

namespace LabelPrint.Model.NetServiceModel
{
    public interface ILabelQueue
    {
        string labelqueueID { get; set; }
        string texttoprint { get; set; }
        string cuserID { get; set; }
        /// <summary>
        /// cdate and mdate are nullable, so a row may lack either date.
        /// </summary>
        DateTime? cdate { get; set; }
        string printer { get; set; }
        string printed { get; set; }
        string barcode { get; set; }
        string copytype { get; set; }
        string productname { get; set; }
        string title { get; set; }
        string companyname { get; set; }
        string projectnumber { get; set; }
        string labelnotes { get; set; }
        string videostandard { get; set; }
        string subtitle { get; set; }
        string labeltype { get; set; }
        string depot { get; set; }
        string cuser { get; set; }
        DateTime? mdate { get; set; }
        string muser { get; set; }
        string muserID { get; set; }
        string despatchID { get; set; }
    }
}
