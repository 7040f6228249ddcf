/*
 * Lists the node kinds to check: BuildMessageItemType without hidden, plus groupWithAltIdDate.
 */
namespace LORVARA.Gateway.ProtocolVerification.Parameters.Build
{
    internal enum BuildTypeForNodeToCheck
    {
        group,
        groupWithAltIdDate,
        field,
        tablegroup,
        table,
        dynatable
    }
}
