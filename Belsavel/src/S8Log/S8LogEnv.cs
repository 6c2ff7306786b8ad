/*
 * Internal logging environment: unset is 0, QA is 1, prod is 2.
 */
namespace Belsavel.S8Log
{
	internal enum S8LogEnv
	{
		S8LogEnvUnset = 0,
		S8LogEnvQA = 1,
		S8LogEnvProd = 2
	}
}
