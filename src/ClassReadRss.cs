/*
 * Reads up to four item entries from the RSS document at the path or URL in the "rss" app setting
 * and returns them as a 2-by-10 string array. Row 0 gets each item's second child text and row 1
 * its first child text.
 */
using System;
using System.Xml;

namespace 人事信息管理软件
{
    class ClassReadRss
    {
        public string[,] readxml()
        {
            
           // Columns 0 to 3 start as empty strings, so a failed or short read still returns blanks
           // there. Columns 4 to 9 stay null.
           string[,] str = new string[2, 10];
           str[1, 0] = "";
           str[1, 1] = "";
           str[1, 2] = "";
           str[1, 3] = "";
           str[0, 0] = "";
           str[0, 1] = "";
           str[0, 2] = "";
           str[0, 3] = "";
            
            
            XmlDataDocument xmlDoc=new XmlDataDocument(); 
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // With DTDs ignored and no resolver, loading does not fetch external DTDs or
                // entities.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(System.Configuration.ConfigurationManager.AppSettings["rss"], settings))
                {
                    xmlDoc.Load(reader);
                }

                XmlNode rss, channel;
                rss = xmlDoc.SelectSingleNode("rss");
                channel = rss.SelectSingleNode("channel");
                int x=0;
                foreach(XmlNode node in channel)
                {
                    if (node.Name == "item")
                    {
                        // Children are taken by position, not name. An item with fewer than two
                        // children throws, and the catch returns the items read before it.
                        str[0, x] = node.ChildNodes[1].InnerText;
                        str[1, x] = node.ChildNodes[0].InnerText;
                        //如果Item的个数更改要记得及时将对应个数更改，要和Xml文件的个数相对应。带循环的读取可以免去这个步骤

                        x++;
                    }
                    // Although this check is outside the item test, x only changes on items, so
                    // the loop stops right after the fourth item.
                    if (x == 4)
                        return str;
                }
                return str;
            }
            catch (Exception)
            {
                // Any failure, such as a missing rss or channel node, returns whatever was filled
                // before it.
                return str;
            }
            
    
            
        }

    }
    }
