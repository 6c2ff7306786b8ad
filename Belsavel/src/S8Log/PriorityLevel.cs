/*
 * Log priority levels spaced 100 apart from 0 to 800. EMERG and FATAL share 0, so they compare
 * equal.
 */
namespace Belsavel.S8Log
{
	public enum PriorityLevel
	{
		EMERG  = 0, 
 		FATAL  = 0, /* For log4j compatibility */
 		ALERT  = 100, 
 		CRIT   = 200, 
 		ERROR  = 300, 
 		WARN   = 400, 
 		NOTICE = 500, 
 		INFO   = 600, 
 		DEBUG  = 700, 
 		NOTSET = 800
	}
}
