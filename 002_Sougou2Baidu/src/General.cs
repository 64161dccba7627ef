/*
 * Five string auto-properties with no logic; each stays null until it is assigned.
 */
namespace Sougou2Baidu
{
    class General
    {

       public  string skin_id { get; set; }

       public string preview_square { get; set; }

       public string skin_name { get; set; }

       public string skin_author { get; set; }

      public  string skin_info { get; set; }

    }
}
