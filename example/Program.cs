/*
 * Takes an invoice path and an optional encoding name from the command line, runs one
 * Invoice.Read, and prints the header fields, one line per item packet and the footer totals. It
 * returns exit code 1 when no path is given and 0 after printing.
 */
using System;
using com.bratanix;
using SimplyScanner.Logic;

// Does the host program's part: creates the reader, reads one invoice file and prints what it found.
if (args.Length < 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- FILE [ENCODING]");
    return 1;
}

// A missing second argument passes null, so Invoice picks its own default encoding.
Invoice invoice = new Invoice(args.Length > 1 ? args[1] : null);
invoice.Read(args[0]);

HeaderDataBase h = invoice.Header;
Console.WriteLine($"Invoice number: {h.InvNum}");
// Date is a nullable DateTime, so an unfound date prints as an empty string rather than failing
// the format.
Console.WriteLine($"Issue date: {h.Date:dd/MM/yyyy}");
Console.WriteLine($"Issuer tax number: {h.CompanyAfm}");
Console.WriteLine($"Recipient tax number: {h.DeliveryAfm}");
PrintAddress("Issuer", h.Addr);
PrintAddress("Delivery", h.DelvAddr);

foreach (PacketBase p in invoice.Packets)
{
    LineDataBase d = p.Data;
    Console.WriteLine($"Item {d.code}: {d.description} | unit price with VAT {d.pricevat} | quantity {d.quantity} | net {d.finalvalue} | VAT rate {d.vatperc}% | VAT {d.vat} | total {d.finalvaluevat}");
}

Console.WriteLine($"Net value: {invoice.Footer.NetValue}");
Console.WriteLine($"VAT: {invoice.Footer.Vat}");
Console.WriteLine($"Grand total: {invoice.Footer.GrandTotal}");
return 0;

static void PrintAddress(string side, HeaderAddr a)
{
    // An address can be null, for example when the invoice gives it in fewer than five lines, as
    // the tests expect.
    if (a == null)
    {
        Console.WriteLine($"{side} address: none");
        return;
    }
    Console.WriteLine($"{side} address: company {a.company} | receiver {a.receiver} | other {a.otherdata} | street {a.street} | no {a.no} | zip {a.zip} | city {a.city} | country {a.country}");
}
