/*
 * Defines an ApplicationException whose message is always "Invalid Parameter".
 */
using System;

namespace SevenZip {
	class InvalidParamException : ApplicationException  {
		public InvalidParamException() : base("Invalid Parameter") { }
	}
}
