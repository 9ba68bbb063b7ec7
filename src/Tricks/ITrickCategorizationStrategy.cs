/*
 * Gives a trick's single category or all the categories it falls into.
 */
using System.Collections.Generic;
namespace Tricks
{
	public interface ITrickCategorizationStrategy
	{
		TrickCategory GetCategory(Trick trick);
		IEnumerable<TrickCategory> GetCategories(Trick trick);
	}
}
