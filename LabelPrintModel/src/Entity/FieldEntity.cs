/*
 * Holds one key, value and type triple, all stored as strings.
 */
using System;

namespace LabelPrint.Model.Entity
{
    public class FieldEntity
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }
    }
}
