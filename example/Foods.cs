// The host's data: the foods of the scene, with their nutrients (0 to 1 of a day's share, as the
// nutrient bars show them), food groups (servings, as the plate chart shows them) and cost (how much
// exercise eats them).
public static class Foods
{
	public static readonly string[] Columns =
	{
		"Name", "Protein", "Carbs", "Fat", "Fiber", "VandM", "SaturatedFat", "Proteins", "Grains", "Fruits", "Vegetables", "Cost"
	};

	public static readonly object[][] Table =
	{
		new object[] { "Apple",        0.1f, 0.6f, 0.0f, 0.8f, 0.7f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 4 },
		new object[] { "Broccoli",     0.3f, 0.3f, 0.0f, 0.9f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 4 },
		new object[] { "Chicken",      1.0f, 0.0f, 0.3f, 0.0f, 0.4f, 0.1f, 1.0f, 0.0f, 0.0f, 0.0f, 4 },
		new object[] { "Brown Rice",   0.3f, 0.9f, 0.1f, 0.6f, 0.4f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 4 },
		new object[] { "Oatmeal",      0.4f, 0.8f, 0.2f, 0.8f, 0.5f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 4 },
		new object[] { "Banana",       0.1f, 0.8f, 0.0f, 0.5f, 0.6f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 4 },
		new object[] { "Salad",        0.2f, 0.2f, 0.1f, 0.7f, 0.9f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 4 },
		new object[] { "Donut",        0.1f, 0.9f, 0.8f, 0.1f, 0.1f, 0.9f, 0.0f, 0.5f, 0.0f, 0.0f, 6 },
		new object[] { "French Fries", 0.1f, 0.8f, 0.9f, 0.3f, 0.2f, 0.6f, 0.0f, 0.0f, 0.0f, 0.5f, 6 },
		new object[] { "Soda",         0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 6 },
		new object[] { "Cheeseburger", 0.8f, 0.6f, 1.0f, 0.2f, 0.3f, 1.0f, 1.0f, 1.0f, 0.0f, 0.2f, 6 },
	};
}
