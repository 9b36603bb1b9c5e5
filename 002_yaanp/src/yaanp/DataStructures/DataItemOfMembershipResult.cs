/*
 * Holds one fuzzy comprehensive evaluation result: a name, its values for each evaluation level,
 * and the text of the maximum-membership result.
 */
namespace yaanp.DataStructures
{
    // 模糊综合评价结果
    public class DataItemOfMembershipResult
    {
        public string Name { get; set; }
        public ValueOfEvaLevel[] Values { get; set; }
        public string ResultOfMaxMembership { get; set; }

        public DataItemOfMembershipResult(string name, ValueOfEvaLevel[] values, string resultOfMaxMembership)
        {
            Name = name;
            Values = values;
            ResultOfMaxMembership = resultOfMaxMembership;
        }
    }
}
