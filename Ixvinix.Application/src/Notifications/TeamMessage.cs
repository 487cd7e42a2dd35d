namespace Ixvinix.Application.Notifications;

/// <summary>
/// The provider-neutral core of a message sent to the shop's team — what a channel adapter then
/// delivers. Title is the header; Body is the detail; <see cref="Attachment"/> optionally carries a
/// file. Immutable.
/// </summary>
public sealed record TeamMessage(string Title, string Body, IReadOnlyList<int>? To = null, Attachment? Attachment = null);
