/*
 * Holds a subject's summary statistics: the number of people, the total, the highest and lowest
 * scores, the average and the standard deviation. Nothing here computes them, so whoever fills
 * them must keep them consistent.
 */
using System.Runtime.Serialization;

namespace Checkmates.Entity
{
    [DataContract]
    public class SubjectUnit
    {
        [DataMember(Name = "numberOfEexaminees")]
        public int NumberOfEexaminees { get; set; }
        [DataMember(Name = "total")]
        public int Total { get; set; }
        [DataMember(Name = "maxScore")]
        public int MaxScore { get; set; }
        [DataMember(Name = "minScore")]
        public int MinScore { get; set; }
        [DataMember(Name = "average")]
        public double Average { get; set; }
        [DataMember(Name = "standardDeviation")]
        public double StandardDeviation { get; set; }
    }
}
