/*
 * Checks the element cycle, one row per case: water beats fire, plant beats water and fire beats
 * plant.
 */
using Xunit;

public class ElementTests {
	[Theory]
	[InlineData(Element.Type.FIRE, Element.Type.WATER)]
	[InlineData(Element.Type.WATER, Element.Type.PLANT)]
	[InlineData(Element.Type.PLANT, Element.Type.FIRE)]
	public void EachTypeIsBeatenByTheNextInTheCycle(Element.Type type, Element.Type beatenBy) {
		Assert.Equal(beatenBy, Element.GetTypeThatBeats(type));
	}
}
