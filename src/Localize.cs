using System;
using System.Linq.Expressions;
using System.Reflection;

/// <summary>
/// Gives the text of a key: the Messages field of that name.
/// </summary>
public class Localize {
	public static Localize Instance = new Localize();

	public string GetTextValue(string key) {
		if (string.IsNullOrEmpty(key)) {
			return "";
		}
		FieldInfo field = typeof(Messages).GetField(key, BindingFlags.Public | BindingFlags.Static);
		if (field == null) {
			return key;
		}
		return field.GetValue(null) as string;
	}

	/// <summary>
	/// GetMemberName(() => Messages.ok) gives "ok".
	/// </summary>
	public static string GetMemberName(Expression<Func<string>> e) {
		MemberExpression member = e.Body as MemberExpression;
		if (member == null) {
			throw new ArgumentException("Expected a member access such as () => Messages.ok", "e");
		}
		return member.Member.Name;
	}
}
