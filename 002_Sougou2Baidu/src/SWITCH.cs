/*
 * Holds a single public string field, TYPE, which is null until assigned.
 */
namespace Sougou2Baidu
{
    class SWITCH
    {
        public string TYPE;
        
    }
}
