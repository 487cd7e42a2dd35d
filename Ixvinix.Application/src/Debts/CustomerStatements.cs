using System.Globalization;
using System.Net;
using System.Text;

namespace Ixvinix.Application.Debts;

/// <summary>
///   A debtor's account over a period: what they owed at the start, what changed it, what
///   they owe at the end. Every sale with an outstanding balance is a charge, every payment a
///   credit, and payments are matched to sales by name.
/// </summary>
/// <param name="CustomerName">The customer being printed.</param>
/// <param name="From">Start of the period, inclusive.</param>
/// <param name="To">End of the period, inclusive.</param>
/// <param name="Opening">What was owed just before <paramref name="From"/>.</param>
/// <param name="Charged">Charges inside the period.</param>
/// <param name="Paid">Payments inside the period.</param>
/// <param name="Closing">What is owed at <paramref name="To"/>.</param>
/// <param name="OldestDays">How long the oldest unsettled sale has sat on the account.</param>
/// <param name="Rows">Every movement inside the period, oldest first.</param>
public sealed record CustomerStatement(
	string CustomerName,
	DateTimeOffset From,
	DateTimeOffset To,
	decimal Opening,
	decimal Charged,
	decimal Paid,
	decimal Closing,
	int? OldestDays,
	IReadOnlyList<StatementRow> Rows);

/// <summary>
///   Turns a period's sales and payments into an account someone can hand to a customer, and
///   renders it. No database, so it is unit-testable.
/// </summary>
public static class CustomerStatements
{
	/// <summary>The account for one customer over one period.</summary>
	public static CustomerStatement Build(
		string customerName,
		IEnumerable<UnpaidSale> sales,
		IEnumerable<DebtPayment> payments,
		DateTimeOffset from,
		DateTimeOffset to,
		DateTimeOffset now)
	{
		ArgumentNullException.ThrowIfNull(sales);
		ArgumentNullException.ThrowIfNull(payments);

		// Both inputs are read into lists once, because payments are scanned again for every sale.
		var sold = sales.ToList();
		var paid = payments.ToList();

		// One ledger, oldest first. On a tie a charge comes before a payment made the same
		// moment: what was owed was owed before it was paid.
		var movements = new List<(DateTimeOffset At, bool IsPayment, string Reference, decimal Charged, decimal Paid)>();
		foreach (var sale in sold)
		{
			// Payments are matched to a sale by exact, case-sensitive name equality. A payment
			// whose name matches no sale still credits the ledger below but adds nothing back to
			// any charge.
			var allocated = paid.Where(payment => payment.SaleName == sale.Name).Sum(payment => payment.Amount);
			// The charge is the sale's balance before any of the listed payments: Total 100, Paid
			// 60 and listed payments of 40 give a charge of 80. It is clamped at zero so a sale
			// can never appear as a credit.
			movements.Add((sale.At, false, sale.Name, Math.Max(0m, sale.Total - sale.Paid + allocated), 0m));
		}
		foreach (var payment in paid)
		{
			movements.Add((payment.PaidAt, true, payment.SaleName, 0m, payment.Amount));
		}

		decimal balance = 0, opening = 0, charged = 0, settled = 0;
		var rows = new List<StatementRow>();
		// false sorts before true, so a charge comes before a payment with the same timestamp.
		// OrderBy is stable, so ties of the same kind keep the order they were added in, which is
		// sales order, then payments order.
		foreach (var movement in movements.OrderBy(movement => movement.At).ThenBy(movement => movement.IsPayment))
		{
			// A movement after the period counts neither as a row nor in the balance.
			if (movement.At > to)
			{
				continue;
			}

			// The running balance is updated before the opening check, so every movement before
			// the period counts towards the balance, though it does not become a row.
			balance += movement.Charged - movement.Paid;

			if (movement.At < from)
			{
				// Not on the letter, but it is what the account opened with.
				opening = balance;
				continue;
			}

			charged += movement.Charged;
			settled += movement.Paid;
			rows.Add(new StatementRow(movement.At, movement.IsPayment, movement.Reference, movement.Charged, movement.Paid, balance));
		}

		// Any sale that still has something Due counts, whether or not it falls inside the period.
		// With none, the age is null.
		var oldest = sold.Where(sale => sale.Due > 0).Select(sale => (DateTimeOffset?) sale.At).Min();

		return new CustomerStatement(
			customerName,
			from,
			to,
			opening,
			charged,
			settled,
			balance,
			oldest.HasValue ? (int) (now - oldest.Value).TotalDays : null,
			rows);
	}

	/// <summary>A short, friendly nudge the shopkeeper can send to the customer.</summary>
	/// <param name="statement">The account.</param>
	/// <param name="shopName">The shop sending it.</param>
	/// <param name="currency">The currency symbol.</param>
	/// <param name="words">Localizes one sentence. The default is the identity.</param>
	public static string Reminder(
		CustomerStatement statement,
		string shopName,
		string currency,
		Func<string, string>? words = null)
	{
		ArgumentNullException.ThrowIfNull(statement);
		var translate = words ?? (text => text);

		// Each sentence localized by itself, with the figures passed in as placeholders, so a
		// translation can put them where its own word order wants them.
		var owed = $"{currency} {Money(statement.Closing)}".Trim();
		// This pattern rejects both null and 0, so a debt younger than a day gets no age sentence,
		// and exactly 1 takes the singular form.
		var age = statement.OldestDays is >= 1
			? " " + string.Format(CultureInfo.InvariantCulture,
					translate(statement.OldestDays == 1 ? "The oldest of it has been outstanding for 1 day." : "The oldest of it has been outstanding for {0} days."),
					statement.OldestDays)
			: string.Empty;

		// A translation must keep the {0}, {1} and {2} placeholders intact, or string.Format
		// throws a FormatException.
		return string.Format(CultureInfo.InvariantCulture,
				translate("Hi {0}, your balance at {1} is {2}."),
				statement.CustomerName,
				shopName,
				owed)
			+ age + " "
			+ translate("Please settle it when you can. Thank you.");
	}

	// =====================================================================
	// Printed statement
	// =====================================================================

	/// <summary>
	///   The account as a self-contained page that opens the browser's print dialog when it
	///   loads.
	/// </summary>
	public static string Html(CustomerStatement statement, string shopName, string currency, Func<string, string>? words = null)
	{
		ArgumentNullException.ThrowIfNull(statement);
		var translate = words ?? (text => text);
		// Every piece of customer, shop or translated text goes through this before it reaches the
		// markup.
		string E(string text) => WebUtility.HtmlEncode(text);

		var html = new StringBuilder();
		html.Append("<!doctype html><html><head><meta charset=\"utf-8\"><title>")
			.Append(E(translate("Statement"))).Append(" — ").Append(E(statement.CustomerName)).Append("</title>");
		html.Append(@"<style>
  body { font-family: ""Segoe UI"", Arial, sans-serif; color: #111; margin: 32px; }
  h1 { font-size: 22px; margin: 0 0 4px; }
  .muted { color: #666; font-size: 13px; }
  .figures { display: flex; gap: 24px; margin: 20px 0; }
  .figures div { border: 1px solid #ddd; border-radius: 6px; padding: 10px 14px; min-width: 120px; }
  .figures b { display: block; font-size: 17px; margin-top: 2px; }
  table { width: 100%; border-collapse: collapse; font-size: 13px; }
  th, td { text-align: left; padding: 6px 8px; border-bottom: 1px solid #eee; }
  th.n, td.n { text-align: right; }
  @media print { body { margin: 12mm; } }
</style></head><body>");

		html.Append("<h1>").Append(E(shopName)).Append("</h1>");
		html.Append("<div class=\"muted\">").Append(E(translate("Statement for")))
			.Append(" <b>").Append(E(statement.CustomerName)).Append("</b> · ")
			.Append(E(Day(statement.From))).Append(" – ").Append(E(Day(statement.To))).Append("</div>");

		html.Append("<div class=\"figures\">");
		// Labels are encoded here, so Figure appends them as they arrive and encodes only the
		// amount.
		Figure(html, E(translate("Opening balance")), statement.Opening, currency);
		Figure(html, E(translate("Charged")), statement.Charged, currency);
		Figure(html, E(translate("Paid")), statement.Paid, currency);
		Figure(html, E(translate("Balance owed")), statement.Closing, currency);
		html.Append("</div>");

		html.Append("<table><thead><tr><th>" + E(translate("Date")) + "</th><th>" + E(translate("Reference")) +
			"</th><th class=\"n\">" + E(translate("Charged")) + "</th><th class=\"n\">" + E(translate("Paid")) +
			"</th><th class=\"n\">" + E(translate("Balance")) + "</th></tr></thead><tbody>");
		foreach (var row in statement.Rows)
		{
			html.Append("<tr><td>").Append(E(Day(row.At))).Append("</td><td>")
				.Append(E(row.IsPayment ? translate("Payment") + " · " + row.Reference : row.Reference))
				.Append("</td><td class=\"n\">").Append(row.Charged > 0 ? Money(row.Charged) : string.Empty)
				.Append("</td><td class=\"n\">").Append(row.Paid > 0 ? Money(row.Paid) : string.Empty)
				.Append("</td><td class=\"n\">").Append(Money(row.Balance)).Append("</td></tr>");
		}
		// With no rows, a single cell spanning all five columns keeps the table from printing
		// empty.
		if (statement.Rows.Count == 0)
		{
			html.Append("<tr><td colspan=\"5\" class=\"muted\">" + E(translate("Nothing moved on this account in the period.")) + "</td></tr>");
		}
		html.Append("</tbody></table>");

		// This reads the current clock, so two renders of the same statement can differ.
		html.Append("<p class=\"muted\">").Append(E(translate("Printed"))).Append(' ').Append(E(Day(DateTimeOffset.Now))).Append(".</p>");
		html.Append("<script>window.addEventListener('load', () => window.print());</script></body></html>");
		return html.ToString();
	}

	private static void Figure(StringBuilder html, string label, decimal amount, string currency)
	{
		html.Append("<div>").Append(label).Append("<b>")
			.Append(WebUtility.HtmlEncode($"{currency} {Money(amount)}".Trim()))
			.Append("</b></div>");
	}

	/// <summary>
	/// Shows up to two decimals and drops trailing zeros, with invariant separators: 1234.5 becomes
	/// "1,234.5", 1234 becomes "1,234" and 0 becomes "0".
	/// </summary>
	private static string Money(decimal amount) => amount.ToString("#,##0.##", CultureInfo.InvariantCulture);

	/// <summary>
	/// Times are converted to the server's local zone before printing, so a movement near midnight
	/// can show on the neighbouring day.
	/// </summary>
	private static string Day(DateTimeOffset at) => at.ToLocalTime().ToString("d MMM yyyy", CultureInfo.InvariantCulture);
}
