/*
 * Walks through the XML-backed collections end to end: it prints each type's file, hooks console
 * output to the collection events, adds FTP and SQL accounts and a site that refers to both by id,
 * edits the site, removes one account, prints lookups, and finally reads the FTP file back with
 * the type's own serializer.
 */
using System;
using System.IO;
using SBackup.Data;

namespace SBackup.Example
{
  class Program
  {
    static void Main()
    {
      FtpAccountCollection ftp_accounts = new FtpAccountCollection();
      SQLAccountCollection sql_accounts = new SQLAccountCollection();
      SiteStructCollection sites = new SiteStructCollection();

      Console.WriteLine("FTP accounts: " + FtpAccountCollection.Path);
      Console.WriteLine("SQL accounts: " + SQLAccountCollection.Path);
      Console.WriteLine("Sites:        " + SiteStructCollection.Path);

      // Handlers are attached before the first Add so those additions are printed too.
      ftp_accounts.OnAdd += delegate(FtpAccount account) { Console.WriteLine("FTP account added: " + account); };
      ftp_accounts.OnDelete += delegate(FtpAccount account) { Console.WriteLine("FTP account removed: " + account); };
      sql_accounts.OnAdd += delegate(SQLAccount account) { Console.WriteLine("SQL account added: " + account); };
      sites.OnAdd += delegate(SiteStruct site_struct) { Console.WriteLine("Site added: " + site_struct); };
      sites.OnEdit += delegate(SiteStruct site_struct) { Console.WriteLine("Site edited: " + site_struct); };

      FtpAccount web = new FtpAccount();
      web.id = 1; web.caption = "Web server"; web.host = "ftp.example.org"; web.username = "backup";
      FtpAccount old = new FtpAccount();
      old.id = 2; old.caption = "Old server"; old.host = "ftp.example.net";
      ftp_accounts.Add(web);
      ftp_accounts.Add(old);

      SQLAccount database = new SQLAccount();
      database.id = 1; database.caption = "Shop database"; database.type = SQLAccountType.Odbc;
      database.data_odbc.host = "db.example.org"; database.data_odbc.database = "shop";
      sql_accounts.Add(database);

      SiteStruct site = new SiteStruct();
      // The site stores account ids, not objects; GetById resolves them again below.
      site.id = 1; site.caption = "Shop"; site.ftp_account = web.id; site.sql_account = database.id;
      sites.Add(site);

      SiteStruct source = new SiteStruct();
      source.caption = "Shop (www)"; source.ftp_account = web.id; source.ftp_path = "/www"; source.sql_account = database.id;
      // The tests expect Edit to copy source into the stored site object, so site prints the new
      // values afterwards.
      sites.Edit(site, source);

      ftp_accounts.Remove(old);

      Console.WriteLine("Site " + site + " backs up FTP account " + ftp_accounts.GetById(site.ftp_account) + " and SQL account " + sql_accounts.GetById(site.sql_account));
      // Per the tests, an unknown FTP id gives an account captioned None, not null.
      Console.WriteLine("FTP account " + old.id + " now: " + ftp_accounts.GetById(old.id));

      using (StreamReader reader = new StreamReader(FtpAccountCollection.Path))
      {
        // No explicit save comes before this; the file is read as the collection left it after the
        // calls above.
        FtpAccountCollection saved = (FtpAccountCollection)FtpAccountCollection.xml_ser.Deserialize(reader);
        Console.WriteLine(FtpAccountCollection.Path + " holds " + saved.Count + " FTP account(s)");
      }
    }
  }
}
