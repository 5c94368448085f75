/*
 * Holds one subject's result for one person: a file name, the score, the rank and a group,
 * serialized under the DataMember keys shown.
 */
using System.Runtime.Serialization;

namespace Checkmates.Entity
{
    [DataContract]
    public class SubjectResult
    {

        [DataMember(Name = "uansFile")]
        public string UansFile { get; set; }
        [DataMember(Name = "score")]
        public int Score { get; set; }
        [DataMember(Name = "rank")]
        public int Rank { get; set; }
        [DataMember(Name = "group")]
        public string Group { get; set; }
    }
}
