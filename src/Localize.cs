using System;
using System.Linq.Expressions;

/// <summary>
/// Gives the text of a key: the Messages field of that name.
/// </summary>
public class Localize {
	public static Localize Instance = new Localize();

	public string GetTextValue(string key) {
		return (string)typeof(Messages).GetField(key).GetValue(null);
	}

	/// <summary>
	/// GetMemberName(() => Messages.ok) gives "ok".
	/// </summary>
	public static string GetMemberName(Expression<Func<string>> e) {
		return ((MemberExpression)e.Body).Member.Name;
	}
}
