/*
 * Tests the XML parser by feeding it strings and comparing the ordered callbacks it makes, or the
 * line and column carried by the exception it throws on bad input. The recorder turns each
 * callback into a short string, so one assertion checks order, names, decoded values and text
 * together.
 */
using System.Collections.Generic;
using System.IO;
using Mono.Xml;
using Xunit;

public class XmlParserTests
{
	sealed class Recorder : SmallXmlParser.IContentHandler
	{
		public readonly List<string> Events = new List<string>();
		public void OnStartParsing(SmallXmlParser parser) => Events.Add("start");
		public void OnEndParsing(SmallXmlParser parser) => Events.Add("end");
		/// <summary>
		/// Only attributes a and b are printed, with "null" when one is absent.
		/// </summary>
		public void OnStartElement(string name, SmallXmlParser.IAttrList attrs) =>
			Events.Add("<" + name + " a=" + (attrs.GetValue("a") ?? "null") + " b=" + (attrs.GetValue("b") ?? "null"));
		public void OnEndElement(string name) => Events.Add("</" + name);
		public void OnProcessingInstruction(string name, string text) => Events.Add("?" + name + " " + text);
		public void OnChars(string text) => Events.Add("chars " + text);
		/// <summary>
		/// Whitespace is logged without its content, so only its position is checked.
		/// </summary>
		public void OnIgnorableWhitespace(string text) => Events.Add("space");
	}

	static List<string> Parse(string xml)
	{
		var recorder = new Recorder();
		new SmallXmlParser().Parse(new StringReader(xml), recorder);
		return recorder.Events;
	}

	[Fact]
	public void ReadsElementsAttributesTextAndMarkup()
	{
		// The escaped character inside the comment and the CDATA breaks up their closing
		// sequences, so each runs on to the later terminator. The CDATA text then arrives merged
		// with the surrounding text in one chars event.
		List<string> events = Parse("<?xml version=\"1.0\"?>\n<root a=\"1 &amp; 2\" b='x'>\n <!-- note --\u00AD> x --><item a=\"&#65;&#x42;\"/>"
			+ "<t>a &lt;b&gt; &quot;c&quot; &apos;d&apos;<![CDATA[<e>]]\u00AD>f]]></t></root>");
		Assert.Equal(new[]
		{
			"start", "?xml version=\"1.0\"", "space", "<root a=1 & 2 b=x", "space", "<item a=AB b=null", "</item",
			"<t a=null b=null", "chars a <b> \"c\" 'd'<e>]]\u00AD>f", "</t", "</root", "end",
		}, events);
	}

	/// <summary>
	/// Each case pairs malformed input with the line and column the exception must report.
	/// </summary>
	[Theory]
	[InlineData("<a>\n<b></a>", 2, 7)]
	[InlineData("<a><b/>", 1, 7)]
	[InlineData("<a>\n  <b x=\"1\"", 2, 10)]
	[InlineData("<a x=1/>", 1, 6)]
	[InlineData("<a>&nope;</a>", 1, 9)]
	public void MalformedInputThrowsWithItsPosition(string xml, int line, int column)
	{
		var e = Assert.Throws<SmallXmlParserException>(() => Parse(xml));
		Assert.Equal(line, e.Line);
		Assert.Equal(column, e.Column);
	}
}
