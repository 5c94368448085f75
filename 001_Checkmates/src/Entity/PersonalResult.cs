/*
 * Holds one person's overall result and is serialized under the DataMember names shown:
 * identifiers, names, total, rank and deviation, plus per-subject results keyed by string.
 * DataContract serializers do not run field initializers, so Subjects can be null after
 * deserialization if the "subject" key is missing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Checkmates.Entity
{
    [DataContract]
    public class PersonalResult
    {
        [DataMember(Name = "grade")]
        public string Grade { get; set; }
        [DataMember(Name = "clazz")]
        public string Clazz { get; set; }
        [DataMember(Name = "id")]
        public string ID { get; set; }
        [DataMember(Name = "code")]
        public string Code { get; set; }
        [DataMember(Name = "mainName")]
        public string MainName { get; set; }
        [DataMember(Name = "subName")]
        public string SubName { get; set; }
        [DataMember(Name = "total")]
        public int Total { get; set; }
        [DataMember(Name = "rank")]
        public int Rank { get; set; }
        [DataMember(Name = "deviation")]
        public double Deviation { get; set; }
        [DataMember(Name = "subject")]
        public IDictionary<string, SubjectResult> Subjects { get; set; }
            = new Dictionary<string, SubjectResult>();
    }
}
