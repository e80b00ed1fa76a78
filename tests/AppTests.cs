/*
 * Tests drive App through Plugin.Run, feeding one click per line of input, and read what the
 * output writes after each layout pass. Run turns that output into one string per pass listing the
 * indices of the selected points. The other tests check the page tree built at start, the plotted
 * values, how a click replaces one selected slice, how an unhandled error reaches standard error
 * while the run goes on, and MainPage.DataSource.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SilverlightApplication1;
using Xunit;

public class AppTests
{
    // The selected points written after each layout pass, as their indices.
    static string[] Run(App app, string clicks)
    {
        StringWriter output = new StringWriter();
        Plugin.Run(app, new StringReader(clicks), output);
        // Passes end with the blank line written after each one. A pass whose lines for points 2,
        // 4, 6 and 7 end in " selected" becomes "2 4 6 7".
        return output.ToString().Split("\n\n", StringSplitOptions.RemoveEmptyEntries).Select(pass => string.Join(" ", pass.Split('\n').Where(line => line.EndsWith(" selected")).Select(line => line.Split(' ')[0]))).ToArray();
    }

    [Fact]
    public void StartBuildsTheMainPageFromItsXaml()
    {
        App app = new App();
        Run(app, "");
        MainPage page = Assert.IsType<MainPage>(app.RootVisual);
        Assert.Same(page.LayoutRoot, page.Content);
        Assert.Same(page.RadChart1, Assert.Single(page.LayoutRoot.Children));
    }

    [Fact]
    public void ChartPlotsThePieMappingAndSelectsFourSlicesAfterLayout()
    {
        App app = new App();
        Assert.Equal(new[] { "2 4 6 7" }, Run(app, ""));
        // Ten points with one value each, 0, 3, 6 and so on up to 27.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i * 3.0), ((MainPage)app.RootVisual).RadChart1.DefaultView.ChartArea.DataPoints.Select(point => point.Values.Single().Value));
    }

    [Fact]
    public void ClickSelectsOneSliceInPlaceOfTheLastAndIgnoresOtherLines()
    {
        // The first string is the pass after start; each of the four lines adds one. 12 is past
        // the ten points and "slice" does not parse, so those passes repeat the one before, while
        // 3 takes the place of 5.
        Assert.Equal(new[] { "2 4 6 7", "2 4 5 6 7", "2 4 5 6 7", "2 3 4 6 7", "2 3 4 6 7" }, Run(new App(), "5\n12\n3\nslice\n"));
    }

    [Fact]
    public void UnhandledErrorIsReportedToThePageAndTheApplicationGoesOn()
    {
        App app = new App();
        Exception thrown = null;
        app.UnhandledException += (sender, e) => thrown = e.ExceptionObject;
        // This handler throws at every layout pass of the chart, so the run finishes only if the
        // error is handled; two passes, one at start and one for the click, show that it went on.
        app.Startup += (sender, e) => ((MainPage)app.RootVisual).RadChart1.LayoutUpdated += (chart, args) => throw new InvalidOperationException("bad \"slice\"");
        TextWriter error = Console.Error;
        StringWriter page = new StringWriter();
        Console.SetError(page);
        try
        {
            Assert.Equal(2, Run(app, "5\n").Length);
        }
        finally
        {
            Console.SetError(error);
        }
        // The message reaches standard error with its double quotes turned to single ones,
        // followed by the first line of the exception's stack trace.
        Assert.Contains("Unhandled Error in Silverlight Application bad 'slice'" + thrown.StackTrace.Split(Environment.NewLine)[0], page.ToString());
    }

    [Fact]
    public void DataSourceValueNotifiesOnlyChangesAndDerivesOpenAndClose()
    {
        MainPage.DataSource item = new MainPage.DataSource(0, 70, 40, 90, 50, 100);
        int changes = 0;
        item.PropertyChanged += (sender, e) => changes++;
        item.Value = 71;
        // Setting the same value again raises no PropertyChanged, so the count stays at one.
        item.Value = 71;
        Assert.Equal(1, changes);
        Assert.Equal(new[] { 43.0, 87.0, 57.0, 93.0 }, new[] { item.open1, item.close1, item.open2, item.close2 });
    }
}
