/*
 * xUnit tests that read the sample invoice.txt and check the header, both addresses, the item
 * packets and the footer totals. Some tests first rewrite the sample: ReadEdited filters or
 * replaces its lines, writes them to a temporary file and reads that file with no encoding named.
 * Another test writes the sample out in windows-1253 and reads it back under that name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.bratanix;
using Xunit;

public class InvoiceTests
{
    /// <summary>
    /// The sample must be copied to the test output directory, since its path is built from
    /// AppContext.BaseDirectory.
    /// </summary>
    static readonly string Sample = Path.Combine(AppContext.BaseDirectory, "invoice.txt");

    static Invoice Read(string path, string encoding = null)
    {
        Invoice invoice = new Invoice(encoding);
        invoice.Read(path);
        return invoice;
    }

    /// <summary>
    /// Reads the sample's lines after one edit, written out as UTF-8.
    /// </summary>
    static Invoice ReadEdited(Func<string[], IEnumerable<string>> edit)
    {
        string path = Path.GetTempFileName();
        // File.WriteAllLines writes UTF-8 by default, which matches reading with no encoding
        // named.
        File.WriteAllLines(path, edit(File.ReadAllLines(Sample)));
        return Read(path);
    }

    [Fact]
    public void ReadsTheHeader()
    {
        var h = Read(Sample).Header;
        Assert.Equal("1234", h.InvNum);
        Assert.Equal(new DateTime(2026, 12, 14), h.Date);
        Assert.Equal("094123456", h.CompanyAfm);
        Assert.Equal("801234567", h.DeliveryAfm);
    }

    [Fact]
    public void SplitsBothAddresses()
    {
        var h = Read(Sample).Header;
        // Comparing tuples checks several fields in one assertion, and a failure shows every
        // field.
        Assert.Equal(("ΑΛΦΑ ΤΡΟΦΙΜΑ Α.Ε.", "Γεώργιος Παπαδόπουλος", "Χονδρικό εμπόριο τροφίμων, Κατάστημα 2"), (h.Addr.company, h.Addr.receiver, h.Addr.otherdata));
        Assert.Equal(("Πειραιώς", "112Α", "11526", "Αθήνα", "Ελλάδα"), (h.Addr.street, h.Addr.no, h.Addr.zip, h.Addr.city, h.Addr.country));
        Assert.Equal(("ΒΗΤΑ ΜΑΡΚΕΤ Ο.Ε.", "Μαρία Νικολάου", "Λιανικό εμπόριο, Ισόγειο"), (h.DelvAddr.company, h.DelvAddr.receiver, h.DelvAddr.otherdata));
        Assert.Equal(("Ερμού", "15", "54624", "Θεσσαλονίκη", "Ελλάδα"), (h.DelvAddr.street, h.DelvAddr.no, h.DelvAddr.zip, h.DelvAddr.city, h.DelvAddr.country));
    }

    [Fact]
    public void ReadsTheItemsIntoPackets()
    {
        var items = Read(Sample).Packets.Select(p => p.Data).ToList();
        // The packets come back in file order, one for each of the three item lines.
        Assert.Equal(new[] { "123456", "234567", "654321" }, items.Select(d => d.code));
        var d = items[0];
        Assert.Equal("Ζάχαρη λευκή κρυσταλλική 1kg", d.description);
        // The values agree with each other: a unit price of 6.20 with VAT times a quantity of 10
        // gives a total of 62.00, which is a net of 50.00 plus 24% VAT of 12.00.
        Assert.Equal((6.20m, 10m, 50.00m, 24m, 12.00m, 62.00m), (d.pricevat, d.quantity, d.finalvalue, d.vatperc, d.vat, d.finalvaluevat));
        Assert.Equal("Ελαιόλαδο παρθένο", items[1].description);
        Assert.Equal("Καφές ελληνικός", items[2].description);
    }

    [Fact]
    public void ReadsTheFooterTotals()
    {
        var f = Read(Sample).Footer;
        // The totals add up: a net of 115.00 plus VAT of 23.20 gives a grand total of 138.20.
        Assert.Equal((115.00m, 23.20m, 138.20m), (f.NetValue, f.Vat, f.GrandTotal));
    }

    [Fact]
    public void ReadsAFileInTheNamedEncoding()
    {
        // On .NET Core, Encoding.GetEncoding("windows-1253") works only after the code-pages
        // provider is registered.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        string path = Path.GetTempFileName();
        File.WriteAllText(path, File.ReadAllText(Sample), Encoding.GetEncoding("windows-1253"));

        var invoice = Read(path, "windows-1253");
        Assert.Equal(new DateTime(2026, 12, 14), invoice.Header.Date);
        Assert.Equal("Αθήνα", invoice.Header.Addr.city);
        Assert.Equal("Ζάχαρη λευκή κρυσταλλική 1kg", invoice.Packets[0].Data.description);
        Assert.Equal(138.20m, invoice.Footer.GrandTotal);
    }

    [Fact]
    public void WithoutAnEsendBlockTakesTheNumberFromTheLabelAndLeavesTheRest()
    {
        // Every line starting with the ESEND marker is dropped. The invoice number still comes
        // from its label, but the tax numbers become empty strings and all three totals stay zero.
        var invoice = ReadEdited(ls => ls.Where(l => !l.StartsWith("~~~ESEND~~~")));
        Assert.Equal(("1234", "", ""), (invoice.Header.InvNum, invoice.Header.CompanyAfm, invoice.Header.DeliveryAfm));
        Assert.Equal((0m, 0m, 0m), (invoice.Footer.NetValue, invoice.Footer.Vat, invoice.Footer.GrandTotal));
    }

    [Fact]
    public void AnAddressOfFewerThanFiveLinesIsNotKept()
    {
        // Each line starting with one of these words is removed, and the test expects neither
        // address to be kept.
        string[] dropped = { "Γεώργιος", "Χονδρικό", "Κατάστημα" };
        var h = ReadEdited(ls => ls.Where(l => !dropped.Any(l.StartsWith))).Header;
        Assert.Null(h.Addr);
        Assert.Null(h.DelvAddr);
    }

    [Fact]
    public void APricedLineWithANonNumberColumnGetsNoDescription()
    {
        // The line still starts a packet, since items[1] exists, but the bad amount leaves its
        // description empty.
        var items = ReadEdited(ls => ls.Select(l => l.Replace(" 40,00 ", " 40,0x "))).Packets;
        Assert.Equal("", items[1].Data.description);
    }
}
