/*
 * Maps string keys to FieldData records. Each record carries OMR output and mark-check settings,
 * an OMR conversion list, OCR output settings and digit count, and check flags with min/max
 * bounds.
 */
using System.Collections;
using System.Collections.Generic;

namespace Checkmates.Entity;

public class Field
{
    public Dictionary<string, FieldData> FieldMap = new();
}

public class FieldData
{
    public string OmrOutputMethod;
    public bool OmrNoMarkChcek;
    public bool OmrDoubleMarkChcek;
    public ArrayList OmrConvertList;
    public string OcrOutputMethod;
    public int OcrDigits;
    public bool MozikanCheck;
    public bool LeftCheck;
    public bool RightCheck;
    public bool BrankCheck;
    public bool MinMaxCheck;
    public double MinValue;
    public double MaxValue;
}
