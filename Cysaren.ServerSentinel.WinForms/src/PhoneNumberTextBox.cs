using System ;
using System . Collections . Generic ;
using System . ComponentModel ;
using System . Linq ;
using System . Windows . Forms ;
using System . Text ;
using System . Text . RegularExpressions ;
using static Cysaren . ExtensionMethods . SystemExtensions ;

namespace Cysaren . ServerSentinel . GUI . components
{
/// <summary>
/// A textbox designed to enter valid phone numbers into, such as international phone numbers etc.
/// It checks for any garbage input on each key press and validates text that is pasted from the clipboard
/// against a regex, rejecting it if it doesn't conform.
/// </summary>
// ReSharper disable once InconsistentNaming
public class PhoneNumberTextBox : TextBox
{
// Chars (in addition to the digits 0..9)
private const string cValidAdditionalChars = "+-()/ " ;
private const char cSeparator = ';' ;
private const int cWmPaste = 0x0302 ;

private bool m_AllowMultipleNumbers = false ;

[ Description ( "Defines whether multiple numbers can be enter or not." ) ,
  DefaultValue ( false ) ]
public bool AllowMultipleNumbers
{
	get
	{
		return m_AllowMultipleNumbers ;
	}

	set
	{
		m_AllowMultipleNumbers = value ;
	}
}

public override string Text
{
	get
	{
		return base . Text ;
	}

	set
	{
		if ( String . IsNullOrEmpty ( value ) == false )
		{
			if ( !s_ValidationRegex . IsMatch ( value ) )
			{
				throw new ArgumentException ( value ) ;
			}
		}

		base . Text = value ;
	}
}

private static readonly Regex s_ValidationRegex =
	new Regex ( @"^((\+?[\d()/]+(?:-[\d()/]+)*(?:\s[\d()/]+)*)(;(\+?[\d()/]+(?:-[\d()/]+)*(?:\s[\d()/]+)*))*);?$" , RegexOptions . Singleline ) ;

/// <summary>
/// Rejects every key that is neither a digit, one of the valid additional chars, the separator
/// (only if multiple numbers are allowed) nor a control key.
/// </summary>
protected override void OnKeyPress ( KeyPressEventArgs pEventArgs )
{
	if ( !pEventArgs . KeyChar . IsDigit ( )
		 && !cValidAdditionalChars . Contains ( pEventArgs . KeyChar ) )
	{
		char c = pEventArgs . KeyChar ;
		if ( m_AllowMultipleNumbers == false || !c . Equals ( cSeparator ) )
		{
			if ( !pEventArgs . KeyChar . IsControl ( ) )
			{
				pEventArgs . Handled = true ;
				return ;
			}
		}
	}
	base . OnKeyPress ( pEventArgs ) ;
}
/// <summary>
/// The important case that needs to be handled in particular here is pasting a text such as a phonenumber from the clipboard.
/// We want to to verifiy the regex on this count and reject it if it doesn't conform to spec.
/// </summary>
protected override void WndProc ( ref Message pMesssage )
{
	if ( pMesssage . Msg != cWmPaste )
	{
		base . WndProc ( ref pMesssage ) ;
		return ;
	}
	IDataObject iData = Clipboard . GetDataObject ( ) ;
	if ( iData == null )
	{
		return ;
	}
	if ( !iData . GetDataPresent ( DataFormats . Text ) )
	{
		return ;
	}
	string pasted = iData . GetData ( DataFormats . Text ) . ToString ( ) ;
	if ( !s_ValidationRegex . IsMatch ( pasted ) || ( !m_AllowMultipleNumbers && pasted . Contains ( cSeparator ) ) )
	{
		return ;
	}
	base . WndProc ( ref pMesssage ) ;
}
}
}
