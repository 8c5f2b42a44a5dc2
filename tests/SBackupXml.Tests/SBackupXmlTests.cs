/*
 * Unit tests for the three XML-backed collections of FTP accounts, sites and SQL accounts. Each
 * test class points the collection type's static Path at a file in its own temporary folder. It
 * then drives Add, Edit and Remove while recording the events raised, checks lookups by position,
 * caption and id, and deserializes the file with the type's static xml_ser to check what was
 * stored. Further tests pin down duplicate ids, editing an item not in the collection, lookups of
 * unknown ids and, for SQL accounts, how deeply Clone copies.
 */
using System;
using System.IO;
using System.Collections;
using Xunit;

namespace SBackup.Data.Tests
{
  // A fresh folder for the files a test saves, deleted after it
  public abstract class TemporaryFolder : IDisposable
  {
    /// <summary>
    /// The initializer runs before the derived constructor body, so folder is ready when Path is
    /// built; xUnit makes a new instance for every test, so each test gets its own folder, and the
    /// GUID name keeps concurrently running classes apart.
    /// </summary>
    protected string folder = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    public void Dispose()
    {
      // Deletes recursively, because the tests leave their XML files in the folder.
      Directory.Delete(folder, true);
    }
  }

  #region FtpAccountCollectionTests

  public class FtpAccountCollectionTests : TemporaryFolder
  {
    public FtpAccountCollectionTests()
    {
      // Path is static and shared by every collection of this type, so it must be set before the
      // test touches a collection; otherwise files would go wherever the previous value pointed.
      FtpAccountCollection.Path = System.IO.Path.Combine(folder, "ftp.xml");
    }

    private static FtpAccount NewAccount(int id, string caption)
    {
      FtpAccount account = new FtpAccount();
      account.id = id;
      account.caption = caption;

      return account;
    }

    [Fact]
    public void AddEditRemoveAndSave()
    {
      FtpAccountCollection collection = new FtpAccountCollection();
      ArrayList events = new ArrayList();

      collection.OnAdd += delegate(FtpAccount account) { events.Add("add " + account.id); };
      collection.OnEdit += delegate(FtpAccount account) { events.Add("edit " + account.id); };
      collection.OnDelete += delegate(FtpAccount account) { events.Add("delete " + account.id); };

      FtpAccount home = NewAccount(1, "home");
      home.host = "ftp.example.org";
      FtpAccount work = NewAccount(2, "Work");
      FtpAccount backup = NewAccount(3, "backup");

      collection.Add(home);
      collection.Add(work);
      collection.Add(backup);

      // The source is a clone of home, so it carries the same id and host and differs only in
      // caption and port.
      FtpAccount source = home.Clone();
      source.caption = "Uploads";
      source.port = 2121;
      collection.Edit(home, source);
      collection.Remove(work);

      // Each handler records one entry per call, so this checks that every operation raised
      // exactly one event of its kind, and in this order.
      Assert.Equal(new string[] { "add 1", "add 2", "add 3", "edit 1", "delete 2" }, events.ToArray());
      Assert.Equal(2, collection.Count);
      // backup comes first here although it was added after home; the test fixes this order after
      // the edit and removal.
      Assert.Same(backup, collection[0]);
      Assert.Same(home, collection[1]);
      // Assert.Same shows that Edit changed the fields of the stored object in place, so a lookup
      // by the new caption finds the original instance.
      Assert.Same(home, collection["Uploads"]);
      // A caption lookup gives null for a removed item, unlike GetById on an unknown id, which the
      // next test expects to return a None account.
      Assert.Null(collection["Work"]);
      Assert.Same(backup, collection.GetById(3));

      FtpAccountCollection saved;
      // Nothing here saves explicitly; the file must already reflect the last edit and removal by
      // the time those calls return.
      using (StreamReader reader = new StreamReader(FtpAccountCollection.Path))
        saved = (FtpAccountCollection)FtpAccountCollection.xml_ser.Deserialize(reader);

      Assert.Equal(2, saved.Count);
      Assert.Equal("Uploads", saved.GetById(1).caption);
      Assert.Equal("ftp.example.org", saved.GetById(1).host);
      Assert.Equal(2121, saved.GetById(1).port);
      Assert.Equal("backup", saved.GetById(3).caption);
    }

    [Fact]
    public void EditUnknownThrowsDuplicateIgnoredUnknownIdIsNone()
    {
      FtpAccountCollection collection = new FtpAccountCollection();
      int added = 0;

      collection.OnAdd += delegate(FtpAccount account) { added++; };
      collection.Add(NewAccount(1, "first"));
      // Same id as the first account: this add is expected to be dropped silently, raising no
      // event and keeping the first caption.
      collection.Add(NewAccount(1, "second"));

      Assert.Equal(1, added);
      Assert.Equal("first", collection[0].caption);
      // Edit needs its target to be in the collection; with id 2 absent it must throw a plain
      // Exception, since Assert.Throws matches the exact type.
      Assert.Throws<Exception>(() => collection.Edit(NewAccount(2, "other"), NewAccount(2, "source")));
      // An unknown id yields an account whose caption is None rather than null.
      Assert.Equal("None", collection.GetById(2).caption);
    }
  }

  #endregion
  #region SiteStructCollectionTests

  public class SiteStructCollectionTests : TemporaryFolder
  {
    public SiteStructCollectionTests()
    {
      SiteStructCollection.Path = System.IO.Path.Combine(folder, "site.xml");
    }

    private static SiteStruct NewSite(int id, string caption)
    {
      SiteStruct site_struct = new SiteStruct();
      site_struct.id = id;
      site_struct.caption = caption;

      return site_struct;
    }

    [Fact]
    public void AddEditRemoveAndSave()
    {
      SiteStructCollection collection = new SiteStructCollection();
      ArrayList events = new ArrayList();

      collection.OnAdd += delegate(SiteStruct site_struct) { events.Add("add " + site_struct.id); };
      collection.OnEdit += delegate(SiteStruct site_struct) { events.Add("edit " + site_struct.id); };
      collection.OnDelete += delegate(SiteStruct site_struct) { events.Add("delete " + site_struct.id); };

      SiteStruct shop = NewSite(1, "shop");
      SiteStruct blog = NewSite(2, "Blog");

      collection.Add(shop);
      collection.Add(blog);

      SiteStruct source = NewSite(1, "Archive");
      source.ftp_account = 7;
      source.sql_account = 8;
      source.sql_all_tables = false;
      // sql_all_tables is turned off and a table list given, so the saved file must round-trip
      // both the flag and the list contents in order.
      source.db_tables.Add("orders");
      source.db_tables.Add("users");
      collection.Edit(shop, source);
      collection.Remove(blog);

      Assert.Equal(new string[] { "add 1", "add 2", "edit 1", "delete 2" }, events.ToArray());
      Assert.Equal(1, collection.Count);
      Assert.Same(shop, collection[0]);
      Assert.Same(shop, collection["Archive"]);
      Assert.Same(shop, collection.GetById(1));

      SiteStructCollection saved;
      using (StreamReader reader = new StreamReader(SiteStructCollection.Path))
        saved = (SiteStructCollection)SiteStructCollection.xml_ser.Deserialize(reader);

      SiteStruct loaded = saved.GetById(1);
      Assert.Equal(1, saved.Count);
      Assert.Equal("Archive", loaded.caption);
      Assert.Equal(7, loaded.ftp_account);
      Assert.Equal(8, loaded.sql_account);
      Assert.False(loaded.sql_all_tables);
      // db_tables is copied into an ArrayList so its items can be compared as an array.
      Assert.Equal(new string[] { "orders", "users" }, new ArrayList(loaded.db_tables).ToArray());
    }

    [Fact]
    public void EditUnknownThrowsDuplicateIgnoredUnknownIdIsNull()
    {
      SiteStructCollection collection = new SiteStructCollection();
      int added = 0;

      collection.OnAdd += delegate(SiteStruct site_struct) { added++; };
      collection.Add(NewSite(1, "first"));
      collection.Add(NewSite(1, "second"));

      Assert.Equal(1, added);
      Assert.Equal("first", collection[0].caption);
      Assert.Throws<Exception>(() => collection.Edit(NewSite(2, "other"), NewSite(2, "source")));
      // Unlike the account collections, an unknown site id gives null.
      Assert.Null(collection.GetById(2));
    }
  }

  #endregion
  #region SQLAccountCollectionTests

  public class SQLAccountCollectionTests : TemporaryFolder
  {
    public SQLAccountCollectionTests()
    {
      SQLAccountCollection.Path = System.IO.Path.Combine(folder, "sql.xml");
    }

    private static SQLAccount NewAccount(int id, string caption)
    {
      SQLAccount account = new SQLAccount();
      account.id = id;
      account.caption = caption;

      return account;
    }

    [Fact]
    public void AddEditRemoveAndSave()
    {
      SQLAccountCollection collection = new SQLAccountCollection();
      ArrayList events = new ArrayList();

      collection.OnAdd += delegate(SQLAccount account) { events.Add("add " + account.id); };
      collection.OnEdit += delegate(SQLAccount account) { events.Add("edit " + account.id); };
      collection.OnDelete += delegate(SQLAccount account) { events.Add("delete " + account.id); };

      SQLAccount odbc = NewAccount(1, "odbc");
      SQLAccount scripts = NewAccount(2, "Scripts");

      collection.Add(odbc);
      collection.Add(scripts);

      SQLAccount source = odbc.Clone();
      source.caption = "Archive";
      source.type = SQLAccountType.Odbc;
      source.data_odbc.host = "db.example.org";
      source.data_odbc.driver = "MySQL";
      // data_script is filled even though type is Odbc, so the save is checked to keep both
      // sub-settings, not just the one the type selects.
      source.data_script.db_selection_list.Add("shop");
      collection.Edit(odbc, source);
      collection.Remove(scripts);

      Assert.Equal(new string[] { "add 1", "add 2", "edit 1", "delete 2" }, events.ToArray());
      Assert.Equal(1, collection.Count);
      Assert.Same(odbc, collection[0]);
      Assert.Same(odbc, collection["Archive"]);
      Assert.Same(odbc, collection.GetById(1));

      SQLAccountCollection saved;
      using (StreamReader reader = new StreamReader(SQLAccountCollection.Path))
        saved = (SQLAccountCollection)SQLAccountCollection.xml_ser.Deserialize(reader);

      SQLAccount loaded = saved.GetById(1);
      Assert.Equal(1, saved.Count);
      Assert.Equal("Archive", loaded.caption);
      Assert.Equal(SQLAccountType.Odbc, loaded.type);
      Assert.Equal("db.example.org", loaded.data_odbc.host);
      Assert.Equal("MySQL", loaded.data_odbc.driver);
      Assert.Equal(new string[] { "shop" }, new ArrayList(loaded.data_script.db_selection_list).ToArray());
    }

    [Fact]
    public void EditUnknownThrowsDuplicateIgnoredUnknownIdIsNone()
    {
      SQLAccountCollection collection = new SQLAccountCollection();
      int added = 0;

      collection.OnAdd += delegate(SQLAccount account) { added++; };
      collection.Add(NewAccount(1, "first"));
      collection.Add(NewAccount(1, "second"));

      Assert.Equal(1, added);
      Assert.Equal("first", collection[0].caption);
      Assert.Throws<Exception>(() => collection.Edit(NewAccount(2, "other"), NewAccount(2, "source")));
      Assert.Equal("None", collection.GetById(2).caption);
    }

    [Fact]
    public void CloneCopiesSettingsDeeply()
    {
      // Fills both nested settings objects and the selection list, so each can be checked for
      // sharing after the clone is changed.
      SQLAccount account = NewAccount(1, "scripts");
      account.data_odbc.host = "db.example.org";
      account.data_script.host = "www.example.org";
      account.data_script.db_selection_list.Add("shop");

      SQLAccount clone = account.Clone();
      clone.data_odbc.host = "changed";
      clone.data_script.host = "changed";
      clone.data_script.db_selection_list.Add("blog");

      Assert.Equal(1, clone.id);
      Assert.Equal("scripts", clone.caption);
      // The original keeps its values after the clone's nested objects and list change, so Clone
      // must copy them rather than share references.
      Assert.Equal("db.example.org", account.data_odbc.host);
      Assert.Equal("www.example.org", account.data_script.host);
      Assert.Equal(new string[] { "shop" }, new ArrayList(account.data_script.db_selection_list).ToArray());
      Assert.Equal(new string[] { "shop", "blog" }, new ArrayList(clone.data_script.db_selection_list).ToArray());
    }
  }

  #endregion
}
