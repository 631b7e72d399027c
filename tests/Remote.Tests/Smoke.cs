using Xunit;
public class Smoke { [Fact] public void Runs() { Assert.Equal("test.db", System.Configuration.ConfigurationManager.AppSettings["SQLiteDBPath"]); } }
