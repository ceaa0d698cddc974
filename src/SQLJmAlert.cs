/*
 * Declares an internal class in the SQLjm namespace with no members.
 */
namespace SQLjm
{
    class SQLJmAlert
    {
    }
}
