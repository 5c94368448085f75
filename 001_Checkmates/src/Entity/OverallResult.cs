using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Checkmates.Entity;

/// <summary>
/// Only members marked DataMember are serialized. The JSON names are given as written.
/// </summary>
[DataContract]
public class OverallResult
{
    /// <summary>
    /// 人数
    /// </summary>
    [DataMember(Name = "total")]public int Total { get; set; }

    /// <summary>
    /// 最高得点
    /// </summary>
    [DataMember(Name = "maxScore")]public int MaxScore { get; set; }

    /// <summary>
    /// 最低得点
    /// </summary>
    [DataMember(Name = "minScore")]public int MinScore { get; set; }

    /// <summary>
    /// 平均得点
    /// </summary>
    [DataMember(Name = "average")]public double Average { get; set; }

    /// <summary>
    /// 標準偏差
    /// </summary>
    [DataMember(Name = "standardDeviation")]public double StandardDeviation { get; set; }

    /// <summary>
    /// グループ名一覧
    /// </summary>
    public string[] GroupNameList = {"A", "B", "C", "D"};
    /// <summary>
    /// 教科ごとの結果
    /// </summary>
    [DataMember(Name = "subject")]public IDictionary<string, SubjectUnit> Subjects { get; set; } = new Dictionary<string, SubjectUnit>();

    /// <summary>
    /// 個人ごとの結果
    /// </summary>
    [DataMember(Name = "personal")]public List<PersonalResult> Personals { get; set; } = new();
}
